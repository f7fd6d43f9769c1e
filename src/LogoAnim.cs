/*
 * Hides the logo's parent once its animation ends, showing ads unless ShowAds is nonzero; a static
 * flag makes later loads skip straight to hiding.
 */
using UnityEngine;

public class LogoAnim : MonoBehaviour
{
	/// <summary>
	/// Static, so it persists across scene loads for the whole run.
	/// </summary>
	public static bool OnAnimDone;
    private void Awake() {
	    
	    if( OnAnimDone == true ){
			if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
			{
				ConsoliAds.Instance.ShowBanner(9);
				ConsoliAds.Instance.ShowInterstitial(0);
			}
	    	transform.parent.gameObject.SetActive(false);
		    return;
	    }
	}

	private void AdCall () {
    }

	private void OnAnimEnd(){
		if (PlayerPrefs.GetInt("ShowAds", 0) == 0)
		{
			ConsoliAds.Instance.ShowBanner(9);
			ConsoliAds.Instance.ShowInterstitial(0);
		}
		OnAnimDone = true;
		transform.parent.gameObject.SetActive(false);
	}
}
