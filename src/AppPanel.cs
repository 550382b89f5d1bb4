/*
 * When the panel starts, it requests app entries and places a link button at the foreground's
 * origin.
 */
using UnityEngine;

public class AppPanel : Panel {

	#region Property config

	public LinkButton LinkButtonPrefab;

	public GameObject CloseButton;

	public AppPanelService Service = new AppPanelService();

	#endregion

	#region Overrider

	protected override void Start() {
		base.Start();

		Service.RequestApps(element => {
			var linkButton = GameManager.Instantiate<LinkButton>(LinkButtonPrefab);
			linkButton.Loading.SetActive(false);
			linkButton.Style = null;

			linkButton.Url = element.link;
			// The background, the close button and the Showed status wait for this callback. The
			// close button moves to the entry's closex/closey at z −20 only after the texture is
			// set.
			linkButton.SetTexture(element.texture, () => {
				Background.gameObject.SetActive(true);
				CloseButton.gameObject.SetActive(true);
				Status = PanelStatus.Showed;

				// Closeボタンの位置を調整する
				CloseButton.transform.localPosition = new Vector3(element.closex, element.closey, -20);
			});

			// LinkButtonの設定
			linkButton.transform.parent = Foreground.transform;
			linkButton.transform.localPosition = Vector3.zero;

		});
	}

	#endregion
}
