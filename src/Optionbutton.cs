/*
 * Menu button with no extra behaviour; its empty Start and Update replace the base ones.
 */
using UnityEngine;

public class Optionbutton : MenuButton {
	
	// Use this for initialization
	protected override void Start () { }
	
	// Update is called once per frame
	protected override void Update () { }

}
