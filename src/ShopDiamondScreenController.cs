/*
 * Draws a diamond shop screen with Unity's immediate-mode GUI: a background, a back button to the
 * shop scene, the saved diamond and coin totals side by side, and one row per diamond pack. The
 * first OnGUI call builds every rectangle from the screen size and the pack list, and later calls
 * only draw. A pack paid with coins is bought on the spot from the saved balances when there are
 * enough coins. Otherwise a modal dialog opens; its OK button loads the coin shop scene and its
 * close button dismisses it. While the dialog shows, GUI.enabled is off around the back and row
 * buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopDiamondScreenController : MonoBehaviour 
{
	public Texture2D bodyLayout;
	public Texture2D back;
	public Texture2D coin;
	public Texture2D diamond;
	/// <summary>
	/// Index 1 is drawn in the normal and hover states and index 0 while pressed, so each array
	/// needs two entries.
	/// </summary>
	public Texture2D[] coinButton;
	public Texture2D diamondLayout;
	public Texture2D[] blankButton;
	
	private GameState.ResolutionType screenDPI;
	private float scaleFactor = 1f;
	/// <summary>
	/// close, ok and dialogBox size the parts of the not-enough-coin dialog.
	/// </summary>
	private enum TextureType { back, coin, diamond, coin_button, diamond_layout, close, ok, dialogBox };
	private bool showNotEnoughCoin;
	
	/// <summary>
	/// Read once. Each element is cast to Dictionary&lt;string,object&gt; with a string "title", an
	/// int "value", an int "type" and a float "price".
	/// </summary>
	private List<object> itemList;
	
	private Vector2 backgroundSize;
	private Vector2 bodySize;
	private Vector2 bodyRatio;
	private Vector2 backRatio;
	private Vector2 titleRatio;
	
	private float xOffset;
	private float yOffset;
	
	private Rect bodyLayoutRect;
	private Rect backRect;
	private Rect coinRect;
	private Rect diamondRect;
	private Rect coinSumRect;
	private Rect diamondSumRect;
	
	private Rect diamondLayoutRect;
	private Rect buttonInsideRect;
	private Rect labelInsideRect;
	private Rect iconDiamondRect;
	
	/// <summary>
	/// Index 0 is drawn in the hover and pressed states and index 1 in the normal state.
	/// </summary>
	public Texture2D[] buttonOk;
	public Texture2D closeImage;
	public Texture2D dialogMask;
	public Texture2D dialogBox;
	
	/// <summary>
	/// Set when a coin purchase lacks funds and cleared by the dialog's close button. It controls
	/// both drawing the dialog and disabling the other buttons.
	/// </summary>
	private bool showDialog;
	private string dialogTitle = string.Empty;
	private string dialogText = string.Empty;
	
	private bool first = true;
	
	private void Start()
	{
		screenDPI = GameState.GetResolutionType();
		scaleFactor = GameState.getScaleFactor(screenDPI);
	}
	
	/// <summary>
	/// Base pixel sizes, multiplied by scaleFactor wherever they are used. Any unlisted key gives
	/// zero size.
	/// </summary>
	private Vector2 GetTextureSize( TextureType textureType )
	{
		Vector2 size = Vector2.zero;
		switch( textureType )
		{
		case TextureType.back:
			size = new Vector2(22f, 33f);
			break;
		case TextureType.coin:
			size = new Vector2(32f, 32f);
			break;
		case TextureType.diamond:
		    size = new Vector2(40.7f,32f);
			break;
		case TextureType.coin_button:
			size = new Vector2(86f, 38f);
			break;
		case TextureType.diamond_layout:
			size = new Vector2(290f, 70f);
			break;
		case TextureType.close:
			size = new Vector2(32f, 32f);
			break;
			
		case TextureType.ok:
			size = new Vector2(116f, 42f);
			break;
			
		case TextureType.dialogBox:
			size = new Vector2(430f, 287f);
			break;
		}
		
		return size;
	}
	
	private void OnGUI()
	{
		if( this.first )
		{
			// The layout runs once, so later screen size changes keep the rectangles from this
			// first frame.
			this.first = !this.first;
			
			backgroundSize = new Vector2( 768f, 1048f );
			bodySize = new Vector2( 728f, 983f );
			bodyRatio = new Vector2( bodySize.x/backgroundSize.x, bodySize.y/backgroundSize.y );
			
			backRatio = new Vector2( 114f/bodySize.x, 114f/bodySize.y );
			titleRatio = new Vector2( 614f/bodySize.x, 114f/bodySize.y );
			
			// This is the same centered body as the coin screen; on a 768x1048 screen it is
			// 728x983 at (20, 32.5).
			bodySize = new Vector2( Screen.width * bodyRatio.x, Screen.height * bodyRatio.y );
			
			xOffset = (Screen.width-bodySize.x) * 0.5f;
			yOffset = (Screen.height-bodySize.y) * 0.5f;
			
			// Body Layout
			bodyLayoutRect = new Rect( xOffset, yOffset, bodySize.x, bodySize.y );
			
			// Back button
			Vector2 size = GetTextureSize(TextureType.back);
			
			float width = size.x*scaleFactor;
			float height = size.y*scaleFactor;
			
			float x = xOffset + Screen.width*backRatio.x*0.5f - width*0.5f;
			float y = yOffset + Screen.height*backRatio.y*0.5f - height*0.5f;
			
			backRect = new Rect(x, y, width, height);
			
			// Diamond Icon
			size = GetTextureSize(TextureType.diamond);
			
			width = size.x*scaleFactor;
			height = size.y*scaleFactor;
			
			x = xOffset + Screen.width*backRatio.x + (width*0.1f);
			y = yOffset + Screen.height*backRatio.y*0.5f - height*0.5f;
			
			diamondRect = new Rect(x, y, width, height);
			
			// Diamond Title Label
			x = xOffset + Screen.width*backRatio.x + width*1.3f;
			y = yOffset;
			// The right side reads the diamond icon's width before width is replaced, so each
			// counter gets half the title band minus the icon's 1.3-width lead. At scale 1 on a
			// 768-wide screen: 768*614/728*0.5 ≈ 323.9, minus 52.9, is about 271.
			width = Screen.width*titleRatio.x*0.5f - width*1.3f;
			height = Screen.height*titleRatio.y;
			
			diamondSumRect = new Rect(x, y, width, height);
			
			// Coin Icon
			size = GetTextureSize(TextureType.coin);
			
			width = size.x*scaleFactor;
			height = size.y*scaleFactor;
			
			// The coin group starts half a title band further right, so diamonds fill the left
			// half and coins the right half.
			x = xOffset + Screen.width*backRatio.x + Screen.width*titleRatio.x*0.5f + (width*0.1f);
			y = yOffset + Screen.height*backRatio.y*0.5f - height*0.5f;
			
			coinRect = new Rect(x, y, width, height);
			
			// coin Title Label
			x = xOffset + Screen.width*backRatio.x + Screen.width*titleRatio.x*0.5f + width*1.3f;
			y = yOffset;
			width = Screen.width*titleRatio.x*0.5f - width*1.3f;
			height = Screen.height*titleRatio.y;
			
			coinSumRect = new Rect(x, y, width, height);
			
			
			itemList = GameSetting.GetDiamondItemList();
			
			// diamond Layout
			float maxRowHeight = 0f;
			float diamondLayoutRatio = 0.05f;
			float spacing = 0.01f;
			// The budget is the same as on the coin screen: 88% of the body minus (count+2) gaps
			// of 1% of screen height, split evenly across items. With zero items, maxRowHeight
			// stays 0.
			float length = bodySize.y*0.88f;
			length -= Screen.height*spacing*(itemList.Count+2);
			if( itemList.Count > 0 )
			{
				maxRowHeight = length/itemList.Count;
			}
			
			float rowWidth = bodySize.x*(1.0f-diamondLayoutRatio*2.0f);
			size = GetTextureSize(TextureType.diamond_layout);
			
			width = size.x*scaleFactor;
			height = size.y*scaleFactor;
			
			// Fits the 290x70 row texture to 90% of the body width, then shrinks it uniformly if
			// that makes it taller than a row's share.
			height *= rowWidth/width;
			width = rowWidth;
			
			if( height > maxRowHeight )
			{
				width *= maxRowHeight/height;
				height = maxRowHeight;
			}
			
			x = xOffset + (bodySize.x-width)*0.5f;
			y = yOffset + Screen.height*backRatio.y + Screen.height*spacing;
			
			diamondLayoutRect = new Rect(x, y, width, height);
			
			// Diamond icon
			size = GetTextureSize(TextureType.diamond);
			
			width = size.x*scaleFactor;
			height = size.y*scaleFactor;
			
			x = diamondLayoutRect.x + width*0.5f;
			y = diamondLayoutRect.y + diamondLayoutRect.height*0.5f - height*0.5f;
			
			iconDiamondRect = new Rect(x, y, width, height);
			
			// button inside
			size = GetTextureSize(TextureType.coin_button);
			
			width = size.x*scaleFactor;
			height = size.y*scaleFactor;
			
			x = Screen.width * 0.65f;
			
			buttonInsideRect = new Rect(x, 0f, width, height);
			
			// label inside
			x = diamondLayoutRect.x + diamondLayoutRect.width*0.25f;
			width = Screen.width*0.5f;
			
			labelInsideRect = new Rect(x, yOffset, width, 0f);
		}
		
		// draw body 
		GUI.DrawTexture(bodyLayoutRect, bodyLayout);
		
		// back button
		GUIStyle buttonStyle = new GUIStyle();
		buttonStyle.hover.background = back;
		buttonStyle.active.background = back;
		buttonStyle.normal.background = back;
		
		// The button is disabled while the dialog shows. GUI.enabled is then set back so the
		// widgets that follow are unaffected.
		GUI.enabled = !showDialog;
		if( GUI.Button(backRect, string.Empty, buttonStyle) )
		{
			Application.LoadLevel("shop");
		}
		GUI.enabled = true;
		
		// diamond icon
		GUI.DrawTexture(diamondRect, diamond);
		
		// Diamond Title label
		GUIStyle labelStyle = new GUIStyle();
		labelStyle.font = Resources.Load("Font/cartoonist_kooky") as Font;
		labelStyle.normal.textColor = Color.black;
		labelStyle.alignment = TextAnchor.MiddleLeft;
		labelStyle.hover.background = null;
		labelStyle.active.background = null;
		labelStyle.normal.background = null;
		labelStyle.fontSize = Mathf.FloorToInt(24f * scaleFactor);
		
		GUI.Label(diamondSumRect, PlayerPrefs.GetInt(KeyNames.SUM_DIAMOND).ToString(), labelStyle);
		
		// coin icon
		GUI.DrawTexture(coinRect, coin);
		
		// Coin Title label
		GUI.Label(coinSumRect, PlayerPrefs.GetInt(KeyNames.SUM_COIN).ToString(), labelStyle);
		
		// diamond packs
		labelStyle.font = Resources.Load("Font/sharkformalfunnyness") as Font;
		labelStyle.fontSize = Mathf.FloorToInt(22f * scaleFactor);
		bool firstRow = true;
		
		// Rect is a struct, so moving rowRect down per row leaves diamondLayoutRect unchanged for
		// the next frame.
		Rect rowRect = diamondLayoutRect;
		foreach(Dictionary<string,object> item in itemList)
		{
			string title = (string) item["title"];
			int value = (int)item["value"];
			int type = (int)item["type"];
			float price = (float)item["price"];
			
			if( firstRow )
			{
				firstRow = false;
			}
			else
			{
				rowRect.y = rowRect.y  + rowRect.height + Screen.height*0.01f;
			}
			
			GUI.DrawTexture(rowRect, diamondLayout);
			
			iconDiamondRect.y = rowRect.y + rowRect.height*0.5f - iconDiamondRect.height*0.5f;
			GUI.DrawTexture(iconDiamondRect, diamond);
			
			labelInsideRect.y = rowRect.y + rowRect.height*0.5f;
			labelStyle.alignment = TextAnchor.MiddleLeft;
			GUI.Label(labelInsideRect, title, labelStyle);
			
			buttonInsideRect.y = rowRect.y + rowRect.height*0.5f - buttonInsideRect.height*0.5f;
			
			buttonStyle.alignment = TextAnchor.MiddleCenter;
			// Row buttons ignore clicks while the dialog shows, and GUI.enabled is restored at the
			// end of each row.
			GUI.enabled = !showDialog;
			// type chooses the button. A value that is neither PAY_BY_COIN nor PAY_BY_MONEY draws
			// no button for that row.
			if( type == GameSetting.PAY_BY_COIN )
			{
				buttonStyle.hover.background = coinButton[1];
				buttonStyle.active.background = coinButton[0];
				buttonStyle.normal.background = coinButton[1];
				if( GUI.Button(buttonInsideRect, "   "+price, buttonStyle) )
				{
					// add diamond by coin.
					
					if( PlayerPrefs.GetInt(KeyNames.SUM_COIN) >= price )
					{
						// Both balances go straight to PlayerPrefs, and the counters above show
						// the new values on the next frame.
						PlayerPrefs.SetInt(KeyNames.SUM_DIAMOND, PlayerPrefs.GetInt(KeyNames.SUM_DIAMOND) + value);
						
						PlayerPrefs.SetInt(KeyNames.SUM_COIN, PlayerPrefs.GetInt(KeyNames.SUM_COIN) - Mathf.FloorToInt(price) ) ;
					}
					else
					{
						dialogTitle = "Not enough coin";
						dialogText = "Purchase coin now";
						// The dialog is drawn after the rows, so it paints on top of them. The row
						// buttons are disabled underneath.
						showDialog = true;
					}
				}
			}
			else
			if( type == GameSetting.PAY_BY_MONEY )
			{
				buttonStyle.hover.background = blankButton[1];
				buttonStyle.active.background = blankButton[0];
				buttonStyle.normal.background = blankButton[1];
				if( GUI.Button(buttonInsideRect, "$"+price, buttonStyle) )
				{
					
				}
			}
			GUI.enabled = true;
		}
		
		// dialog mask
		if( showDialog )
		{
			// The mask is drawn after every row, so it covers the whole screen above them.
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), dialogMask);
			
			Vector2 size = GetTextureSize(TextureType.dialogBox);
			float dialogWidth = size.x*scaleFactor;
			float dialogHeight = size.y*scaleFactor;
			
			// Caps the dialog at 80% of screen width and keeps its aspect. At scale 2 on a
			// 768-wide screen, 860x574 becomes 614.4x410.1.
			if( dialogWidth > Screen.width*0.8f )
			{
				float newWidth = Screen.width*0.8f;
				dialogHeight *= newWidth/dialogWidth;
				dialogWidth = newWidth;
			}
			
			float x = Screen.width*0.5f - dialogWidth*0.5f;
			// Centered horizontally, with its middle at 40% of screen height.
			float y = Screen.height*0.4f - dialogHeight*0.5f;
			GUI.DrawTexture(new Rect(x, y, dialogWidth, dialogHeight), dialogBox);
			
			// draw close button
			size = GetTextureSize(TextureType.close);
			float closeWidth = size.x*scaleFactor;
			float closeHeight = size.y*scaleFactor;
			
			buttonStyle.hover.background = closeImage;
			buttonStyle.active.background = closeImage;
			buttonStyle.normal.background = closeImage;
			
			// The close button is inset from the dialog's top-right corner by 0.2 of its own size.
			float closeX = x + dialogWidth - closeWidth*1.2f;
			float closeY = y + closeHeight*0.2f;
			if( GUI.Button(new Rect(closeX, closeY, closeWidth, closeHeight), string.Empty, buttonStyle) )
			{
				// This only hides the dialog; balances and scene stay as they were.
				showDialog = false;
			}
			
			// draw dialog title
			float titleX = x;
			float titleY = y + dialogHeight*0.175f;
			float titleWidth = dialogWidth;
			float titleHeight = dialogHeight*0.2f;
			
			labelStyle.normal.textColor = Color.black;
			labelStyle.fontSize = Mathf.FloorToInt(30f * scaleFactor);
			labelStyle.alignment = TextAnchor.UpperCenter;
			labelStyle.hover.background = null;
			labelStyle.active.background = null;
			labelStyle.normal.background = null;
			GUI.Label(new Rect(titleX, titleY, titleWidth, titleHeight), dialogTitle, labelStyle);
			
			// draw dialog text
			titleX = x;
			titleY = y + dialogHeight*0.45f;
			titleWidth = dialogWidth*0.85f;
			// The text box is 85% of the dialog's width and centered in it, and wordWrap lets
			// longer messages break across lines.
			titleX = x + (dialogWidth-titleWidth)*0.5f;
			titleHeight = dialogHeight*0.4f;
			
			labelStyle.normal.textColor = Color.black;
			labelStyle.hover.background = null;
			labelStyle.active.background = null;
			labelStyle.normal.background = null;
			labelStyle.alignment = TextAnchor.UpperCenter;
			labelStyle.fontSize = Mathf.FloorToInt(22f * scaleFactor);
			labelStyle.wordWrap = true;
			
			GUI.Label(new Rect(titleX, titleY, titleWidth, titleHeight), dialogText, labelStyle);
			
			
			// draw OK button
			size = GetTextureSize(TextureType.ok);
			float okWidth = size.x*scaleFactor;
			float okHeight = size.y*scaleFactor;
			
			buttonStyle.hover.background = buttonOk[0];
			buttonStyle.active.background = buttonOk[0];
			buttonStyle.normal.background = buttonOk[1];
			
			// The dialog is centered on screen, so centering on the screen also centers OK in the
			// dialog. Its bottom edge sits 0.3 of its height above the dialog's bottom.
			float okX = Screen.width*0.5f - okWidth*0.5f;
			float okY = y + dialogHeight - okHeight*1.3f;
			if( GUI.Button(new Rect(okX, okY, okWidth, okHeight), string.Empty, buttonStyle) )
			{
				// Sends the player to the coin shop scene to get more coins.
				Application.LoadLevel("shop-coin");
			}
		}
	}
}
