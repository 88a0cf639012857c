/*
 * Drops the lost-bunny box on the first update only, then shows the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class LostBunnyCounter : MonoBehaviour {
	
		public GameObject lostBunniesBox;
		public Text lostBunniesNumber;
		public bool isBoxDown;
		
	void ShowLostBunniesCounter (int lostBunniesCount) {
		if(!isBoxDown)
		{
			lostBunniesBox.GetComponent<Animation>().Play("anim__LostBunnyCounterComingDown");
			isBoxDown = true;
		}
		// Counts below 10 get a leading zero, so 7 shows "07".
		if(lostBunniesCount < 10)
		{
			lostBunniesNumber.text = "0" + lostBunniesCount.ToString();
		}
		else
		{
			lostBunniesNumber.text = lostBunniesCount.ToString();
		}
	}

}
