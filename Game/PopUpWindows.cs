using UnityEngine;

/// <summary>
/// Gathers one instance of each popup reference class into a single serializable object, so one
/// field can hold every popup together.
/// </summary>
[System.Serializable] public class PopUpWindows {
	/// <summary>
	/// Each initializer gives its field a non-null instance whose own references stay unset until
	/// filled.
	/// </summary>
	public InvitationBonusP		invBonusPop = new InvitationBonusP();
	public InvitationInput		invinputpop = new InvitationInput();
	public InvitationKeyBoardPopUp		keybpop		= new InvitationKeyBoardPopUp();
	public UserInFO				userinfopop	= new UserInFO();
	public AskPop				askpop		= new AskPop();
	public CoinAddPop			coinadd		= new CoinAddPop();
	public ExitPopUp			exitpop		= new ExitPopUp();
	public SpeakerPopUp			speaker		= new SpeakerPopUp();
	public MessagePopUp			message		= new MessagePopUp();
}
