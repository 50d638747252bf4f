// Stand-in for the page-curl Book component: an open book shows two facing pages, page
// currentPage - 1 on the left and currentPage on the right (the caller keeps currentPage odd, so
// page 1 shows bookPages[0] and bookPages[1]); a side past either end shows no sprite.
using UnityEngine;
using UnityEngine.UI;

public class Book : MonoBehaviour
{
    public Sprite[] bookPages;
    public int currentPage;
    public Image Left;
    public Image Right;

    public void UpdateSprites()
    {
        Left.sprite = currentPage >= 1 && currentPage <= bookPages.Length ? bookPages[currentPage - 1] : null;
        Right.sprite = currentPage >= 0 && currentPage < bookPages.Length ? bookPages[currentPage] : null;
    }
}
