/*
 * Shows one reward as an icon and an amount label, picking the sprite from an inspector-filled
 * table keyed by reward name.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardItem : MonoBehaviour {

    public Image rewardItemIcon;
    public Text rewardItemAmount;

    [System.Serializable] public class RewardsIcons
    {
        public Reward.RewardNames rewardType;
        public Sprite icon;
    };

    [Header("Assets")]
    public RewardsIcons[] allIcons;

    void Awake()
    {
        // Without both UI references, the component destroys its own GameObject.
        if(rewardItemIcon == null || rewardItemAmount == null)
        {
            GameObject.Destroy(gameObject);
        }
    }

    public void SetRewardInfo(Reward _reward)
    {
        // The first matching entry wins; with no match, both the icon and the text keep their old
        // values.
        for (int i = 0; i < allIcons.Length; ++i)
        {
            if(_reward.Name == allIcons[i].rewardType)
            {
                rewardItemIcon.sprite = allIcons[i].icon;
                rewardItemAmount.text = _reward.ReadableAmount();
                break;
            }
        }
    }
}
