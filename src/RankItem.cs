/*
 * One leaderboard row: either a normal ranked entry or a position-marker row.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankItem : MonoBehaviour
{
    public Text rank;
    public Text name;
    public Text score;
    public Text pos;
    public Image bg;
    public Sprite sprite1;
    public Sprite sprite2;
    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// When num is 100 outside the top 100, the row becomes the marker: it shows node.id in pos,
    /// hides bg and skips the rest. Otherwise the row's background is highlighted when node.id
    /// equals the stored RankFirst id, and a negative score is shown as 0.
    /// </summary>
    public void Set(int num, RankNode node, bool isTop100 = false)
    {
        if (num == 100 && !isTop100)
        {
            pos.text = node.id + " 位置";
            bg.gameObject.SetActive(false);
            pos.gameObject.SetActive(true);
            return;
        }
        // Checked for null here, unlike in the marker branch, which assumes pos is assigned.
        if (pos!= null)
        {
            pos.gameObject.SetActive(false);
        }

        if (node.id == LocalDataManager.GetLocalData(LocalDataType.RankFirst, 0))
        {
            bg.sprite = sprite1;
        }
        else
        {
            bg.sprite = sprite2;
        }
        rank.gameObject.SetActive(true);
        rank.text = num.ToString();
        name.text = GameManager.Instance.fakeRankManager.GetNameById(node.id);
        if (node.score < 0)
        {
            score.text = "0";
        }
        else
        {
            score.text = node.score.ToString();
        }
        
    }
    public void ChangeRank(int num)
    {
        rank.text = num.ToString();
    }




}
