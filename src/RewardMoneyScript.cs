/*
 * Grants coins and animates the gain. RewardMoney adds to the user's money and replays every
 * UITween on the popup text. LevelRewardMultiply adds the level's earned money again to two
 * counters and to the player's money, then hides this object by scaling it to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RewardMoneyScript : MonoBehaviour {

    public Text showMoney;

    public Text Extratext;

    public TextChangeAnimation Oextrat;
    public TextChangeAnimation Oextrat2;
    public TextChangeAnimation Totaltext;

    public void RewardMoney(int num)
    {
         DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");

        Main.Sington().GetUserData().money +=num;

        if (showMoney)
        {
            showMoney.text = "+" + num;

            showMoney.gameObject.SetActive(true);

            // Each tween is reset to its start state and shown 0.1 s later, so it visibly replays.
            UITween[] tweens = showMoney.GetComponents<UITween>();

           
           for(int i = 0; i < tweens.Length; i++)
            {
                tweens[i].SetShow();

                DOVirtual.DelayedCall(0.1f, tweens[i].Show);
                
           }
        }
    }

    public void LevelRewardMultiply()
    {
        // The multiplier is one, so the bonus equals the money earned this level. Example: 300
        // earned, with counters at 300 and 1000, moves them to 600 and 1300.
        int money = CarParkGameRule.single.uiCtrl.nowGameGetMoney * 1;

        // GetNume parses the displayed text, so these counters must show bare integers with no
        // prefix.
        int oldnum = Oextrat.GetNume()+money;

        Oextrat.ChangeNum(oldnum);

        Debug.Log("额外奖励1："+oldnum);

        oldnum = Totaltext.GetNume() + money;

        Totaltext.ChangeNum(oldnum);

        Debug.Log("额外奖励2：" + oldnum);

       
        RewardMoney(money);

        gameObject.transform.localScale = Vector3.zero;

    }
}
