/*
 * When the panel starts, it asks its service for app entries. For each entry the callback
 * receives, it builds a link button from the prefab, points it at the entry's link and parents it
 * under the anchor at the entry's offset. It then starts a pulsing scale tween and sets the anchor
 * point from the entry's code. The panel becomes Showed only after the button's texture has been
 * set.
 */
using UnityEngine;

public class AppLinkButton : Panel {

	#region Property config

	public LinkButton LinkButtonPrefab;

	public tk2dCameraAnchor Anchor;

	public AppLinkButtonService Service = new AppLinkButtonService();

	#endregion

	#region Overrider

	protected override void Start() {
		base.Start();

		Service.RequestApps(element => {
			var linkButton = GameManager.Instantiate<LinkButton>(LinkButtonPrefab);
			linkButton.Loading.SetActive(false);
			linkButton.Style = null;

			linkButton.Url = element.link;
			linkButton.SetTexture(element.texture, () => {
				Status = PanelStatus.Showed;
			});
			
			// All buttons share one Anchor, so each entry's anchor code overrides the anchor point
			// for every button already placed.
			linkButton.transform.parent = Anchor.gameObject.transform;
			// Offsets are local to the anchor; the two-argument Vector3 leaves z at 0.
			linkButton.transform.localPosition = new Vector3(element.offsetx, element.offsety);

			// The pingPong loop scales the button back and forth between its current scale and 0.9
			// with no end.
			iTween.ScaleTo(linkButton.gameObject, iTween.Hash(
				"scale", Vector3.one * 0.9f,
				"looptype", iTween.LoopType.pingPong,
				"easetype", iTween.EaseType.linear
			));
			
			// Anchorの指定を行う
			switch (element.anchor) {
				// Codes follow a numeric-keypad order from top to bottom: 1–3 upper, 4–6 middle,
				// 7–9 lower. For example, 6 gives MiddleRight. Any other value keeps the previous
				// anchor point.
				case 1:
					Anchor.AnchorPoint = tk2dBaseSprite.Anchor.UpperLeft;
					break;
				case 2:
					Anchor.AnchorPoint = tk2dBaseSprite.Anchor.UpperCenter;
					break;
				case 3:
					Anchor.AnchorPoint = tk2dBaseSprite.Anchor.UpperRight;
					break;
				case 4:
					Anchor.AnchorPoint = tk2dBaseSprite.Anchor.MiddleLeft;
					break;
				case 5:
					Anchor.AnchorPoint = tk2dBaseSprite.Anchor.MiddleCenter;
					break;
				case 6:
					Anchor.AnchorPoint = tk2dBaseSprite.Anchor.MiddleRight;
					break;
				case 7:
					Anchor.AnchorPoint = tk2dBaseSprite.Anchor.LowerLeft;
					break;
				case 8:
					Anchor.AnchorPoint = tk2dBaseSprite.Anchor.LowerCenter;
					break;
				case 9:
					Anchor.AnchorPoint = tk2dBaseSprite.Anchor.LowerRight;
					break;
			}
		});
	}

	#endregion
}
