/*
 * Holds a start and a finish age, each recorded through its own public method, which also sets a
 * matching saved flag.
 */
using UnityEngine;

public class AgeRange : MonoBehaviour {
	public int  myStartAgeRange ;
	public int  myFinishAgeRange ;
	/// <summary>
	/// Each flag turns true when its Save method first runs and is not reset here.
	/// </summary>
	private bool isStartSaved;
	private bool isFinishSaved;
	public GameObject textDescription;
	public GameObject[] myButtons;


	public void SaveStartAgeRange (int startAgeRange)
	{
		myStartAgeRange = startAgeRange;
		isStartSaved = true;
	}
	

	public  void  SaveFinishAgeRange  (int finishAgeRange) 
	{
		myFinishAgeRange = finishAgeRange;
		isFinishSaved = true;
	}
}
