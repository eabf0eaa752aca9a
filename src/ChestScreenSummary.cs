/*
 * Reveals chest rewards one at a time in a grid of slots, fading each one in. Start sizes the
 * cells to a fifth of the panel width and caches each child's image, using its first child as the
 * new banner and its second as the name plate. It then calls ResetStuff, which hides everything
 * and sets the index to 99, meaning nothing is shown. Each SetSprite call snaps the previous slot
 * opaque, advances to the next slot and fills it, while Update raises the current slot's alpha
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestScreenSummary : MonoBehaviour
{
    private Image[] allSpriteImages;
    private Text[] allNamePlates;
    private Image[] newBanners;
    /// <summary>
    /// 99 means no slot has been filled yet; SetSprite turns it into 0 on the first call.
    /// </summary>
    int currentSpriteToAffect = 99;
    Color whiteAlpha = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    private Vector3 normalScale = new Vector3(1.0f, 1.0f, 1);
    private Vector3 standardTextLocalPos;
    private Vector2 standardAnchoredPos;
    private Vector2 standardNewBannerPos;
    private Vector3 headScale = new Vector3(1.5f, 1.5f, 1);
    /// <summary>
    /// Name plates and banners are children of the sprite, so 1.5 times 0.66 leaves them at about
    /// 0.99 of normal size.
    /// </summary>
    private Vector3 headTextScale = new Vector3(0.66f, 0.66f, 1);

    [SerializeField]
    GridLayoutGroup grid;

    private void Start()
	{
        // Five square columns: a 500-wide panel gives 100 by 100 cells.
        float width = gameObject.GetComponent<RectTransform>().rect.width / 5.0f;
        grid.cellSize = new Vector2(width, width);
        if (allSpriteImages == null)
		{
			allSpriteImages = new Image[transform.childCount];
			allNamePlates = new Text[allSpriteImages.Length];
            newBanners = new Image[allSpriteImages.Length];
            for (int i = 0; i < allSpriteImages.Length; i++)
			{
				allSpriteImages[i] = transform.GetChild(i).GetComponent<Image>();
				allNamePlates[i] = transform.GetChild(i).transform.GetChild(1).GetComponent<Text>();
				newBanners[i] = transform.GetChild(i).transform.GetChild(0).GetComponent<Image>();
			}
		}
		// Slot 0's positions serve as the layout that ResetStuff restores on every slot.
		standardTextLocalPos = allNamePlates[0].transform.localPosition;
		standardAnchoredPos = allNamePlates[0].rectTransform.anchoredPosition;
		standardNewBannerPos = newBanners[0].rectTransform.anchoredPosition;
		ResetStuff();
	}

	public void FullReset()
	{
		Start();
	}

	public void ResetStuff()
	{
		currentSpriteToAffect = 99;
		for (int i = 0; i < allSpriteImages.Length; i++)
		{
			allSpriteImages[i].color = whiteAlpha;
			allSpriteImages[i].transform.localScale = normalScale;
			allSpriteImages[i].gameObject.SetActive(false);
			allNamePlates[i].color = whiteAlpha;
			allNamePlates[i].transform.localScale = normalScale;
			allNamePlates[i].rectTransform.anchoredPosition = standardAnchoredPos;
			allNamePlates[i].gameObject.SetActive(false);
			newBanners[i].transform.localScale = normalScale;
			newBanners[i].rectTransform.anchoredPosition = standardNewBannerPos;
            newBanners[i].gameObject.SetActive(false);
        }
	}

    public void SetSprite(Sprite theSprite, string zombieName, bool showNewBanner)
	{
		if (currentSpriteToAffect <= allSpriteImages.Length)
		{
			// Snaps the previous reward fully opaque so a quick next call leaves no half-faded
			// slot.
			if (allSpriteImages[currentSpriteToAffect].color.a < 1.0f)
			{
				allSpriteImages[currentSpriteToAffect].color = Color.white;
				allNamePlates[currentSpriteToAffect].color = Color.white;
			}
		}

		if (currentSpriteToAffect == 99)
			currentSpriteToAffect = 0;
		else currentSpriteToAffect++;

		allSpriteImages[currentSpriteToAffect].sprite = theSprite;
		allSpriteImages[currentSpriteToAffect].gameObject.SetActive(true);
		if (theSprite.name.StartsWith("Head"))
		{
			// World positions are saved and restored so the rescale leaves the text and banner
			// where they were on screen.
			Vector3 textPos = allNamePlates[currentSpriteToAffect].transform.position;
			allSpriteImages[currentSpriteToAffect].transform.localScale = headScale;
			allNamePlates[currentSpriteToAffect].transform.localScale = headTextScale;
			allNamePlates[currentSpriteToAffect].transform.position = textPos;
			Vector3 bannerPos = newBanners[currentSpriteToAffect].transform.position;
			newBanners[currentSpriteToAffect].transform.localScale = headTextScale;
			newBanners[currentSpriteToAffect].transform.position = bannerPos;
		}
        
		allNamePlates[currentSpriteToAffect].text = zombieName;
		allNamePlates[currentSpriteToAffect].gameObject.SetActive(true);

		if (showNewBanner)
		{
			newBanners[currentSpriteToAffect].gameObject.SetActive(true);
		}
		else
		{
			newBanners[currentSpriteToAffect].gameObject.SetActive(false);
		}
	}

	void Update()
	{
		if (currentSpriteToAffect <= allSpriteImages.Length)
		{
			if (allSpriteImages[currentSpriteToAffect] != null && allSpriteImages[currentSpriteToAffect].color.a < 1.0f)
			{
				// Adds 0.01 per frame, so a fade from zero takes 100 frames; the name plate copies
				// the same colour.
				allSpriteImages[currentSpriteToAffect].color = new Color(1f, 1f, 1f, allSpriteImages[currentSpriteToAffect].color.a + 0.01f);
				allNamePlates[currentSpriteToAffect].color = allSpriteImages[currentSpriteToAffect].color;
			}
		}
	}
}
