/*
 * Updates the race display: the rank as "#n", the time as "Time " followed by the clock's string
 * form, and the held item's icon picked from an inspector table of sprite and ID pairs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInfo : MonoBehaviour
{
    [SerializeField]
    private Text rankLabel;
    [SerializeField]
    private Text timeLabel;
    [SerializeField]
    private Image itemIcon;
    [SerializeField]
    private ItemSprites[] itemSprites;

    [System.Serializable]
    public struct ItemSprites
    {
        [SerializeField] Sprite _sprite;
        [SerializeField] ItemID _id;

        public Sprite sprite { get { return _sprite; } }
        public ItemID id { get { return _id; } }
    }

    public void UpdateRank(int value)
    {
        rankLabel.text = string.Format("#{0}", value);
    }

    public void UpdateTimer(Clock clock)
    {
        timeLabel.text = "Time " + clock;
    }

    public void UpdateSprite(ItemID id)
    {
        // Scans every entry, so if no ID matches the icon keeps its previous state, and if several
        // match the last one's sprite wins.
        for (int i = 0; i < itemSprites.Length; i++)
            if(itemSprites[i].id == id)
            {
                itemIcon.gameObject.SetActive(true);
                itemIcon.sprite = itemSprites[i].sprite;
            }
    }

    public void ResetSprite()
    {
        itemIcon.gameObject.SetActive(false);
    }
}
