/*
 * At Start, writes a sequence size and a time limit for each heart into the
 * SequenceGameController.
 */
using UnityEngine;

public class ModifyControllerSequence : MonoBehaviour {

	public SequenceGameController localGameController;
	public int howManyHearts;
	public float timePerButton;				//this is the push button timer;
	public float timePerLevelSubtractor;
	
	public int[] newSize;
	
	void Start () {
		float[] tempSz = new float[howManyHearts];
		float[] tempTm = new float[howManyHearts];
		for (int i=0; i<howManyHearts; i++) {
			// A fourth heart repeats the third size, so newSize needs at least three entries. With
			// four hearts, newSize is rebuilt to hold that repeated value.
			if(i ==3)
			{
				tempSz[i] = newSize[i-1];
			}
			else
			{
			tempSz[i] = newSize[i];
			}
		}
		if (howManyHearts == 4) {
			newSize = new int[4] ;
			for(int i=0; i<howManyHearts; i++)
			{
				newSize[i] = (int)tempSz[i];
			}
		}
		localGameController.sizes = newSize;
		for (int i=0; i<howManyHearts; i++) {
			float pbTimeMultiple = tempSz[i] * timePerButton;
			// Time is size times timePerButton, minus 1 second, minus timePerLevelSubtractor for
			// each earlier round. Example: size 5, 2 s per button and subtractor 0.5 at i = 2 give
			// 10 - (1 + 1) = 8.
			tempTm[i] = pbTimeMultiple - ((timePerLevelSubtractor * i) + 1.0f);
		}
		localGameController.times = tempTm;
	}
	
}
