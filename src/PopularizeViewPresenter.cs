/*
 * Fills a promotion panel with a random entry taken from the parallel arrays icons, xcs and
 * tgNane. The Game3 button opens the download for that entry. The contents change on the first
 * three ShowPanel calls only.
 */
using UnityEngine;
using UnityEngine.UI;
public class PopularizeViewPresenter : ViewBase<PopularizeViewPresenter>
{
    int tgcount;
    public Image TGIcon;
    public Image TGXc;
    public int index;
    public Sprite[] icons;
    public Sprite[] xcs;
    public string[] tgNane;
    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");
        switch (btn.name)
        {
            case "btnClose":
                HidePanel();
                break;
            case "btnGame3":
                OpenDownLoad(index);
                break;
            default:
                break;
        }
    }

    public void ShowPanel()
    {
        // Counts calls on this instance. From the fourth call on, the panel keeps its previous
        // contents. ShowPanel never activates ViewObject itself.
        tgcount++;
        if (tgcount > 3)
            return;
         // Random.Range with int bounds excludes the maximum, so index falls between 0 and
         // icons.Length - 1. xcs and tgNane need at least that many entries.
         index = Random.Range(0, icons.Length);

        TGIcon.sprite = icons[index];
        TGXc.sprite = xcs[index];
        TextDict["txtTgName"].text = tgNane[index];
    }

    void OpenDownLoad(int index)
    {
        // Indices 0 to 2 each open a fixed download. Any other index does nothing.
        switch (index)
        {
            case 0:
                GameManager.OpenDownload("com.moto.traffic.race.bush");
                break;
            case 1:
                GameManager.OpenDownload("com.moto.racing.rider.mrr");
                break;
            case 2:
                GameManager.OpenDownload("com.drift.car.traffic.racer.dctr");

                break;
            default:
                break;
        }
    }

    public void HidePanel()
    {
        ViewObject.SetActive(false);
    }
}
