/*
 * Runs a looping slideshow over the Image components of this object's children. Either start
 * method fills BanerList from the children, shows one banner and starts the BanerAnim coroutine.
 * BanerAnim, NextBaner and PrevBaner share the time counter and the currentBanerNumber index, and
 * each advance resets the counter. The old banner stays visible for one more second before it
 * hides, so both overlap briefly. One of the start methods must run before NextBaner or PrevBaner,
 * because they index BanerList.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class IntroBaner : MonoBehaviour {
	Image[] BanerList;
	public float NextBanerTime = 5;
	float time;
	int currentBanerNumber;
	// Use this for initialization
	public void DownloadLoadingStart () {
		BanerList = new Image[this.transform.childCount];
		for(int i = 0; i < BanerList.Length;i ++)
		{
			BanerList[i] = this.transform.GetChild(i).GetComponent<Image>(); 
		}
		// currentBanerNumber is still its default of 0 on the first call, so the first child is
		// shown.
		BanerList[currentBanerNumber].gameObject.SetActive(true);
		StartCoroutine(BanerAnim());
	}
	public void BasicLoadingUserStart () {
		BanerList = new Image[this.transform.childCount];
		for(int i = 0; i < BanerList.Length;i ++)
		{
			BanerList[i] = this.transform.GetChild(i).GetComponent<Image>(); 
		}
		// The int overload of Random.Range excludes its upper bound, so the starting index is 0
		// through 17.
		currentBanerNumber = Random.Range(0,18);
		BanerList[currentBanerNumber].gameObject.SetActive(true);
		StartCoroutine(BanerAnim());
	}


	IEnumerator BanerAnim()
	{
		while(true)
		{
            time += Time.deltaTime;
			if(time > NextBanerTime)
			{
                time = 0;
				// With 3 banners, index 2 wraps to 0, and banner 2 hides one second after banner 0
				// appears.
				StartCoroutine(CloseBaner(currentBanerNumber));
				currentBanerNumber++;
				if(currentBanerNumber >= BanerList.Length)
				{
					currentBanerNumber = 0;
				}
				BanerList[currentBanerNumber].gameObject.SetActive(true);

			}
			yield return null;
		}
	}
	

	/// <summary>
	/// The parameter shadows the field, so this hides the index captured at start rather than the
	/// current one.
	/// </summary>
	IEnumerator CloseBaner(int currentBanerNumber)
	{
		yield return new WaitForSeconds (1);
		BanerList [currentBanerNumber].gameObject.SetActive (false);
	}

	public void NextBaner()
	{
        time = 0;
		StartCoroutine(CloseBaner(currentBanerNumber));
		currentBanerNumber++;
		if(currentBanerNumber >= BanerList.Length)
		{
			currentBanerNumber = 0;
		}
		BanerList[currentBanerNumber].gameObject.SetActive(true);
	}

    public void PrevBaner()
    {
        time = 0;
        StartCoroutine(CloseBaner(currentBanerNumber));
        currentBanerNumber--;
        if (currentBanerNumber < 0)
        {
            // Stepping back from index 0 wraps to the last banner.
            currentBanerNumber =BanerList.Length - 1;
        }
        BanerList[currentBanerNumber].gameObject.SetActive(true);
    }
}
