/*
 * Field attribute that carries a help-box text and a message type, None by default, for a property
 * drawer to show.
 */
using UnityEngine;

public class HelpBoxAttribute : PropertyAttribute {
	public string text;
	public HelpBoxMessageType messageType;

	public HelpBoxAttribute(string text, HelpBoxMessageType messageType = HelpBoxMessageType.None) {
		this.text = text;
		this.messageType = messageType;
	}
}
