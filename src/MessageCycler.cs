/*
 * Each SendNext sends message to the next object in the array. After the last one it stops, or
 * with loop it wraps back to the first.
 */
using UnityEngine;

public class MessageCycler : MonoBehaviour {

	public GameObject[] objects;

	public string message;
	public bool loop;

	private int currentIndex = 0;

	void Start() {
		if(objects == null) {
			objects = new GameObject[0];
		}
	}

	public void SendNext() {
		if(currentIndex < objects.Length) {
			objects[currentIndex].SendMessage(message);
			currentIndex++;
		}
		// The reset comes right after the last send, so the next call reaches index 0. An empty
		// array stays at 0 and sends nothing.
		if(loop && currentIndex == objects.Length) {
			currentIndex = 0;
		}
	}

}
