/*
 * Groups scene references for three pop-ups (a news panel, a message panel with a retry button,
 * and a two-button panel) into serializable classes that Unity's inspector can show and fill in.
 */
using System;
using UnityEngine;

[Serializable]
public class PopUpsatLoad
{
	/// <summary>
	/// Each nested pop-up is created when its field is declared, so it is not null when
	/// PopUpsatLoad is constructed in code.
	/// </summary>
	public NEWSPopUp news = new NEWSPopUp();

	public MessagePopUpatLoad message = new MessagePopUpatLoad();

	public OXPopUp ox = new OXPopUp();
}

[Serializable]
public class NEWSPopUp
{
    public GameObject group;

    public Transform x_button;

    public Texture2D[] NewsImages;

    public string[] news_target_links;

    public Transform link_button;

    public Transform nextbutton;
}

[Serializable]
public class MessagePopUpatLoad
{
	public GameObject group;

	public Transform x_button;

	public TextMesh message_txt;

	public Transform retryButton;

	public TextMesh retryText;
}

[Serializable]
public class OXPopUp
{
	public GameObject group;

	public TextMesh message_txt;

	public Transform x_button;

	public Transform o_button;
}
