/*
 * Minimal stage: button clicks do nothing, back leads to stage 2, and it shows itself once Start
 * finishes.
 */
using UnityEngine;

public class Stages_Base : Stages, MenuButton.ButtonEvent{

	#region Implementation of ButtonEvent
	
	void MenuButton.ButtonEvent.OnClick(MenuButton button) {
	}
	
	#endregion
	
	public override void Start() {
		base.Start();
		
		foreach (MenuButton button in buttons) {
			if(button == null) continue;
			button.handler = this;
		}
		
		_previousStage = 2;
		
		show();
	}
	
	public override void Update() {
		base.Update();
		
	}
	
}
