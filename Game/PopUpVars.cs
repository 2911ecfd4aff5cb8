/*
 * Inspector groupings for the pop-ups: each class holds a pop-up's root object plus its buttons
 * and text meshes, and PopUpVars creates one of each in its field initializers so every group
 * exists before it is filled in.
 */
using System;
using UnityEngine;

[Serializable]
public class AddCoinPop
{

    public GameObject group;
    /// <summary>
    /// Plus and minus buttons sit beside exit and enter, with separate text meshes for coins and
    /// rubies.
    /// </summary>
    public Transform plus_button;
    public Transform minus_button;
    public Transform exit_button;
    public Transform enter_button;
    public TextMesh coin_text;
    public TextMesh ruby_text;
}

[Serializable]
public class AddRubyPop
{
    public GameObject group;

    /// <summary>
    /// Three purchase sets, s1 to s3, each with its own count, price and bonus text, matching
    /// set1_button to set3_button.
    /// </summary>
    public TextMesh s1_ruby_num_text;
    public TextMesh s2_ruby_num_text;
    public TextMesh s3_ruby_num_text;

    public TextMesh s1_price_amount_text;
    public TextMesh s2_price_amount_text;
    public TextMesh s3_price_amount_text;

    public TextMesh s1_bonus_text;
    public TextMesh s2_bonus_text;
    public TextMesh s3_bonus_text;

    public Transform set1_button;
    public Transform set2_button;
    public Transform set3_button;
    public Transform exit_button;
}

[Serializable]
public class InAppConfirmPop
{
    public GameObject group;
    
    /// <summary>
    /// Count, amount and bonus are shown again for confirmation, with exit and enter buttons to
    /// decline or accept.
    /// </summary>
    public TextMesh ruby_num_text;
    public TextMesh amount_pay_text;
    public TextMesh bonus_text;

    public Transform exit_button;
    public Transform enter_button;
}

[Serializable]
public class ExitPop
{
    public GameObject group;
    
    public Transform O_button;
    public Transform X_button;
}

[Serializable]
public class SpeakerPop
{
    public GameObject group;

    /// <summary>
    /// Two sliders, bg and fx, each with max and min buttons, a control circle and a slider area.
    /// </summary>
    public Transform bgmaxbutton;
    public Transform bgminbutton;
    public Transform bgctrlcircle;
    public Transform bgsliderarea;

    public Transform fxmaxbutton;
    public Transform fxminbutton;
    public Transform fxctrlcircle;
    public Transform fxsliderarea;

    public Transform speakerpop_xbutton;
}

[Serializable]
public class ItemConfirm
{
    public GameObject group;

    public Transform exit_button;
    public Transform enter_button;

    public TextMesh name;
    public TextMesh cost;
}

[Serializable]
public class PopUpVars
{
    public AddCoinPop addcoin = new AddCoinPop();
	public AddRubyPop addruby = new AddRubyPop();
    public InAppConfirmPop inapp_confirm = new InAppConfirmPop();
    public ExitPop exit = new ExitPop();
	public SpeakerPop speaker = new SpeakerPop();
    public ItemConfirm confirmitem = new ItemConfirm();
}
