// Stand-in for the ads plug-in's UM_AdManager: a banner is only an id and whether it shows; no ad is loaded.
using System.Collections.Generic;
using UnityEngine;

public class UM_AdManager : SA_Singleton<UM_AdManager> {

	private int lastBannerId = 0;
	private Dictionary<int, bool> bannerVisible = new Dictionary<int, bool>();

	// true while any banner shows
	public bool IsBannerVisible {
		get { return bannerVisible.ContainsValue(true); }
	}

	public void Init () {
	}

	public int CreateAdBanner (TextAnchor anchor) {
		lastBannerId++;
		bannerVisible[lastBannerId] = false;
		return lastBannerId;
	}

	public void ShowBanner (int id) {
		bannerVisible[id] = true;
	}

	public void HideBanner (int id) {
		bannerVisible[id] = false;
	}
}
