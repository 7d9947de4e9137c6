// Stands in for the NGUI user-interface library: the widget, panel, anchor, atlas and button components the
// scripts touch, holding only the members they use.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;
}

public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement;
}

public class UIButtonScale : MonoBehaviour { }

public class UIButtonMessage : MonoBehaviour { }
