/*
 * Plain serializable containers for the scene objects of three popups, each with a root object and
 * message text; the ruby guide and item question popups have o and x buttons, and the message
 * popup has only an x button.
 */
using UnityEngine;

[System.Serializable]
public class RubyGuidePop_Group {
    public GameObject group;
    public TextMesh messagetxt;
    public Transform o_button;
    public Transform x_button;
    public RubyGuidePop_Group(){}
}
[System.Serializable]
public class MessagePop_Group {
    public GameObject group;
    public TextMesh messagetxt;
    public Transform x_button;
    public MessagePop_Group(){}
}

[System.Serializable]
public class ItemAskPop_Group {
    public GameObject group;
    public TextMesh messagetxt;
    public Transform o_button;
    public Transform x_button;
    public ItemAskPop_Group(){}
}

[System.Serializable]
public class PopUpWindows_Group {
    /// <summary>
    /// Field initializers create each popup group, so all three fields are non-null on a new
    /// instance.
    /// </summary>
    public RubyGuidePop_Group rubyGpop = new RubyGuidePop_Group();
    public MessagePop_Group message = new MessagePop_Group();
    public ItemAskPop_Group itemaskpop = new ItemAskPop_Group();
    public PopUpWindows_Group(){}
}
