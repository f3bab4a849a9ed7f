/*
 * Describes each popup kind with its buttons in order, so a click index maps to them: for
 * no_efforts_left, 0 is "watch an ad" and 1 is "restore for coins". Templates default to closing
 * on any click.
 */
using System.Collections.Generic;

public enum PopUp {
	multiplayer_give_up,
	everyplay_warning,
	no_efforts_left,
	next_block_unlocked
}

public class PopUpButton {
	public string Text;
	public string AdditiveText = string.Empty;
}

public class PopUpTemplate {
	public PopUp Type;
	public bool CloseByAnyClick = true;
	public List<PopUpButton> Buttons = new List<PopUpButton>();

	public PopUpTemplate(PopUp type, params string[] buttons) {
		Type = type;
		foreach(string text in buttons) {
			Buttons.Add(new PopUpButton { Text = text });
		}
	}
}

public class PopUpConfig : SA_Singleton<PopUpConfig> {
	private List<PopUpTemplate> Templates = new List<PopUpTemplate>() {
		new PopUpTemplate(PopUp.multiplayer_give_up, "continue", "give up"),
		new PopUpTemplate(PopUp.everyplay_warning, "not now", "allow recording"),
		new PopUpTemplate(PopUp.no_efforts_left, "watch an ad", "restore for coins"),
		new PopUpTemplate(PopUp.next_block_unlocked)
	};

	public PopUpTemplate GetPopUpTemplate(PopUp popUp) {
		// The shared template itself is returned, so a change made to it lasts for later lookups.
		return Templates.Find(t => t.Type == popUp);
	}
}
