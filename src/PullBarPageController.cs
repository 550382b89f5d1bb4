/*
 * Pages are built inside the RequestApps callback, so they appear only once it answers, and a null
 * answer builds nothing; each page object sits at this object's origin and each button at its
 * element's x, y, z.
 */
using UnityEngine;

/// <summary>
/// Each page of the pull bar is a child object holding a LinkButton per element.
/// </summary>
public class PullBarPageController : MonoBehaviour
{
	public LinkButton LinkButtonPrefab;

	public PullBarService Service = new PullBarService();

	public void CreatePages()
	{
		Service.RequestApps(pages => {
			if (pages == null) return;
			foreach (var page in pages)
			{
				var pageObject = new GameObject("Page" + page.Key);
				pageObject.transform.parent = transform;
				pageObject.transform.localPosition = Vector3.zero;
				foreach (var element in page.Value)
				{
					var linkButton = GameManager.Instantiate<LinkButton>(LinkButtonPrefab);
					linkButton.transform.parent = pageObject.transform;
					linkButton.transform.localPosition = new Vector3(element.x, element.y, element.z);
					// App buttons take the googleplay address and other elements their link;
					// texture is used unless null or empty, then icon.
					linkButton.Url = element.type == PullBarService.ElementTypes.AppButton ? element.googleplay : element.link;
					linkButton.SetTexture(string.IsNullOrEmpty(element.texture) ? element.icon : element.texture, null);
				}
			}
		});
	}
}
