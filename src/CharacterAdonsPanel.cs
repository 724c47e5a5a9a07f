/*
 * Shows one character's add-on collection progress, with a label and a progress bar taken from
 * each sprite slot's third child. SetDefaultValue looks up how many of each add-on the character
 * needs, stores those counts in totalcountArray and zeroes every bar. SetNumberOfAddon later shows
 * a slot's collected count against its required count. Both write their values one frame later
 * through coroutines.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CharacterAdonsPanel : MonoBehaviour
{
    public List<UISprite> m_adoncollectionSprite;

    public List<Progress> m_Progress;
    [System.Serializable]
    public class Progress
    {
        public UILabel m_Label;
        public UIProgressBar m_Progressbar;
        public Progress(UIProgressBar _Progressbar, UILabel _Label)
        {
            m_Progressbar = _Progressbar;
            m_Label = _Label;
        }
    }
    string thischaracter;
    /// <summary>
    /// Required count per slot; its size of seven caps how many entries of m_Progress can be used.
    /// </summary>
    int[] totalcountArray = new int[7];
    private void Awake()
    {
        FillProgressData();
    }


    public void Unlock(int a)
    {
        // Hiding the slot's second child marks that add-on as unlocked.
        m_adoncollectionSprite[a].transform.GetChild(1).gameObject.SetActive(false);
    }
    public void SetNumberOfAddon(int index, int total_collected)
    {
        StartCoroutine(setNumberOfAddon(index,total_collected));
    }
    private System.Collections.IEnumerator setNumberOfAddon(int index, int total_collected)
    {
        // Waits one frame before writing. For example, 3 collected of 10 required gives "3/10" and
        // a bar value of 0.3.
        yield return 0;
        m_Progress[index].m_Label.text = total_collected + "/" + totalcountArray[index];
        m_Progress[index].m_Progressbar.value = (total_collected * 1f) / (totalcountArray[index] * 1f);
    }
    public void SetDefaultValue(string character)
    {
        List<MileStoneRewards.AdonsData> AdonsDatalist = new List<MileStoneRewards.AdonsData>();
        // Find returns null when no milestone entry matches the character, and reading
        // m_AdonsDataList then throws.
        AdonsDatalist = DataManager.instance.m_datahandler.m_MileStoneReward.Find(x => x.m_Character.ToString() == character.ToString()).m_AdonsDataList;
        thischaracter = character;
        FillProgressData();

        for (int i = 0; i < m_Progress.Count; i++)
        {
            // Slot i is paired with the i-th entry of inventoradons, and the first data set
            // listing that add-on is used.
            MileStoneRewards.AdonsData matchaddon = AdonsDatalist.Find(x => x.m_UnlockAdonsDatalist.Any(y=> y.m_adons == CharacterSelectionPanel.Instance.inventoradons[i]));
            int count = matchaddon.m_UnlockAdonsDatalist.Find(x=>x.m_adons==CharacterSelectionPanel.Instance.inventoradons[i]).count;
            totalcountArray[i] = count;

            m_Progress[i].m_Label.text = "0/" + count;
            m_Progress[i].m_Progressbar.value = 0;
            m_Progress[i].m_Progressbar.GetComponent<UISprite>().enabled = true;

            StartCoroutine(delayforFillAmount(i));
        } 
    }
    System.Collections.IEnumerator delayforFillAmount(int i)
    {
        yield return 0;
        // Reset a frame later so the sprite's fill also starts empty after the bar has been set to
        // 0.
        m_Progress[i].m_Progressbar.GetComponent<UISprite>().fillAmount = 0;
    }

    private void FillProgressData()
    {
        // The list is built only when it is empty, so slots assigned in the inspector are kept. In
        // each slot, child 0 of the third child holds the label and child 1 holds the bar.
        if (m_Progress.Count == 0)
        {
            m_Progress = new List<Progress>();
            for (int i = 0; i < m_adoncollectionSprite.Count; i++)
            {
                Transform child = m_adoncollectionSprite[i].transform.GetChild(2);
                UILabel Label = child.GetChild(0).GetComponent<UILabel>();
                UIProgressBar Progressbar = child.GetChild(1).GetComponent<UIProgressBar>();
                Progressbar.value = 0;
                Label.text = string.Empty;
                m_Progress.Add(new Progress(Progressbar, Label));
            }
        }



    }
    

    public int GetCountOfAdonsRequire(CharacterData.eCharacter character, Add_On_Rewards.eAddOns m_adons)
    {
        List<MileStoneRewards.AdonsData> AdonsDatalist = new List<MileStoneRewards.AdonsData>();
        // Same lookup as SetDefaultValue, but for a single add-on, returning its required count.
        AdonsDatalist = DataManager.instance.m_datahandler.m_MileStoneReward.Find(x => x.m_Character.ToString() == character.ToString()).m_AdonsDataList;

        MileStoneRewards.AdonsData matchaddon = AdonsDatalist.Find(x => x.m_UnlockAdonsDatalist.Any(y => y.m_adons == m_adons));
        int count = matchaddon.m_UnlockAdonsDatalist.Find(x => x.m_adons == m_adons).count;

        return count;
    }
}
