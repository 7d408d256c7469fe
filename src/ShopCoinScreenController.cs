/*
 * Draws a coin shop screen with Unity's immediate-mode GUI: a background, a back button to the
 * shop scene, the saved coin total, and one row per coin pack with a price button. Start reads the
 * device scale factor and, if the store is not yet initialized, hooks its balance-change event so
 * each added amount goes into the saved coin total, then initializes it. The first OnGUI call
 * computes every rectangle from the screen size and the pack list, and later calls only draw.
 * Clicking a pack's button matches its id to a store pack and asks the store to buy it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class ShopCoinScreenController : MonoBehaviour
{
	public Texture2D bodyLayout;
	public Texture2D back;
	public Texture2D coin;
	/// <summary>
	/// Index 1 is drawn in the normal and hover states and index 0 while pressed, so the array
	/// needs at least two textures.
	/// </summary>
	public Texture2D[] moneyButton;
	public Texture2D moneyLayout;
	
	/// <summary>
	/// Filled once in the first OnGUI. Each element is cast to Dictionary&lt;string,object&gt; with
	/// a string "title", an int "value", a float "price" and a string "id"; any other shape makes
	/// the casts in the row loop throw.
	/// </summary>
	private List<object> itemList;
	
	private GameState.ResolutionType screenDPI;
	private float scaleFactor = 1f;
	private enum TextureType { back, coin, money_button, money_layout };
	private Vector2 backgroundSize;
	private Vector2 bodySize;
	private Vector2 bodyRatio;
	/// <summary>
	/// Header shares of the design body (a 114 px square back cell and a 614 px wide title). They
	/// are later multiplied by the full screen size, not by the scaled body.
	/// </summary>
	private Vector2 backRatio;
	private Vector2 titleRatio;
	
	/// <summary>
	/// Left and top margins that center the scaled body on the screen.
	/// </summary>
	private float xOffset;
	private float yOffset;
	
	private Rect bodyLayoutRect;
	private Rect backRect;
	private Rect coinRect;
	private Rect titleRect;
	
	private Rect moneyLayoutRect;
	private Rect buttonInsideRect;
	private Rect labelInsideRect;
	private Rect iconCoinRect;
	
	/// <summary>
	/// Cleared on the first OnGUI, so the layout reflects the screen size of that frame and is not
	/// recomputed after a resize.
	/// </summary>
	private bool first = true;
	
	private string debugStr;
	
	private void Start()
	{
		Debug.Log("ShopCoinSreenController: START()");
		// scaleFactor multiplies every fixed pixel size below, so it must be set here before the
		// first OnGUI call or everything draws at 1x.
		screenDPI = GameState.GetResolutionType();
		scaleFactor = GameState.getScaleFactor(screenDPI);
		// The store gets its catalogue once per program run; a completed purchase adds its coins.
		if( !Soomla.Store.SoomlaStore.Initialized )
		{
			// The handler ignores which currency changed and adds amountAdded to the saved coin
			// total.
			Soomla.Store.StoreEvents.OnCurrencyBalanceChanged += (currency, balance, amountAdded) =>
				PlayerPrefs.SetInt(KeyNames.SUM_COIN, PlayerPrefs.GetInt(KeyNames.SUM_COIN) + amountAdded);
			Soomla.Store.SoomlaStore.Initialize(new Soomla.Store.JalvizoAssets());
		}
	}
	
	/// <summary>
	/// Base pixel sizes of each texture, multiplied by scaleFactor at use. An unlisted type returns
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
		case TextureType.money_button:
			size = new Vector2(86f, 38f);
			break;
		case TextureType.money_layout:
			size = new Vector2(290f, 70f);
			break;
		}
		
		return size;
	}
	
	private void OnGUI()
	{
		if( this.first )
		{
			// Everything in this block runs once per component instance.
			this.first = !this.first;
			
			backgroundSize = new Vector2( 768f, 1048f );
			bodySize = new Vector2( 728f, 983f );
			// The body's share of the design background: 728/768 ≈ 0.948 wide and 983/1048 ≈ 0.938
			// tall.
			bodyRatio = new Vector2( bodySize.x/backgroundSize.x, bodySize.y/backgroundSize.y );
			
			backRatio = new Vector2( 114f/bodySize.x, 114f/bodySize.y );
			titleRatio = new Vector2( 614f/bodySize.x, 114f/bodySize.y );
			
			// bodySize now switches from design units to screen pixels, so the ratios above must
			// be taken first. On a 768x1048 screen this gives 728x983, with xOffset 20 and yOffset
			// 32.5.
			bodySize = new Vector2( Screen.width * bodyRatio.x, Screen.height * bodyRatio.y );
			
			xOffset = (Screen.width-bodySize.x) * 0.5f;
			yOffset = (Screen.height-bodySize.y) * 0.5f;
			
			// Body Layout
			bodyLayoutRect = new Rect( xOffset, yOffset, bodySize.x, bodySize.y );
			
			// Back button
			Vector2 size = GetTextureSize(TextureType.back);
			
			float width = size.x*scaleFactor;
			float height = size.y*scaleFactor;
			
			// Centers the back button in the left header cell. On a 768x1048 screen at scale 1, x
			// = 20 + 768*0.1566*0.5 - 11 ≈ 69.1.
			float x = xOffset + Screen.width*backRatio.x*0.5f - width*0.5f;
			float y = yOffset + Screen.height*backRatio.y*0.5f - height*0.5f;
			
			backRect = new Rect(x, y, width, height);
			
			// Coin Icon
			size = GetTextureSize(TextureType.coin);
			
			width = size.x*scaleFactor;
			height = size.y*scaleFactor;
			
			x = xOffset + Screen.width*backRatio.x + (width*0.1f);
			y = yOffset + Screen.height*backRatio.y*0.5f - height*0.5f;
			
			coinRect = new Rect(x, y, width, height);
			
			// Title Label
			x = xOffset + Screen.width*backRatio.x + width*1.3f;
			y = yOffset;
			width = Screen.width*titleRatio.x*0.75f;
			height = Screen.height*titleRatio.y;
			
			titleRect = new Rect(x, y, width, height);
			
			
			itemList = GameSetting.GetCoinItemList();
			
			// money Layout
			float maxRowHeight = 0f;
			float moneyLayoutRatio = 0.05f;
			float spacing = 0.01f;
			// The row height budget is 88% of the body minus one 1%-of-screen gap per item plus
			// two more. On a 768x1048 screen with six items: 983*0.88 = 865.04, minus 10.48*8 =
			// 83.84, gives 781.2, so maxRowHeight = 130.2.
			float length = bodySize.y*0.88f;
			length -= Screen.height*spacing*(itemList.Count+2);
			if( itemList.Count > 0 )
			{
				// With no items maxRowHeight stays 0, and the row height below clamps to 0.
				maxRowHeight = length/itemList.Count;
			}
			
			float rowWidth = bodySize.x*(1.0f-moneyLayoutRatio*2.0f);
			size = GetTextureSize(TextureType.money_layout);
			
			width = size.x*scaleFactor;
			height = size.y*scaleFactor;
			
			// Stretches the 290x70 row texture to 90% of the body width and keeps its aspect:
			// 728*0.9 = 655.2 wide and 70*655.2/290 ≈ 158.15 tall.
			height *= rowWidth/width;
			width = rowWidth;
			
			// A row taller than its share shrinks both sides by the same factor. In the example
			// the factor is 130.2/158.15 ≈ 0.823, which gives 539.4x130.2 centered at x ≈ 114.3.
			// With no items the width also drops to 0.
			if( height > maxRowHeight )
			{
				width *= maxRowHeight/height;
				height = maxRowHeight;
			}
			
			x = xOffset + (bodySize.x-width)*0.5f;
			y = yOffset + Screen.height*backRatio.y + Screen.height*spacing;
			
			moneyLayoutRect = new Rect(x, y, width, height);
			
			// Coin icon
			size = GetTextureSize(TextureType.coin);
			
			width = size.x*scaleFactor;
			height = size.y*scaleFactor;
			
			// Only x and the size stay fixed. The loop recomputes y for each row.
			x = moneyLayoutRect.x + width*0.5f;
			y = moneyLayoutRect.y + moneyLayoutRect.height*0.5f - height*0.5f;
			
			iconCoinRect = new Rect(x, y, width, height);
			
			// button inside
			size = GetTextureSize(TextureType.money_button);
			
			width = size.x*scaleFactor;
			height = size.y*scaleFactor;
			
			// The price button sits at 65% of screen width whatever the row's x is, and its y is
			// set per row.
			x = Screen.width * 0.65f;
			
			buttonInsideRect = new Rect(x, 0f, width, height);
			
			// label inside
			x = moneyLayoutRect.x + moneyLayoutRect.width*0.25f;
			width = Screen.width*0.5f;
			
			// Zero height, with a y that the loop sets to each row's vertical middle.
			labelInsideRect = new Rect(x, yOffset, width, 0f);
		}
		
		// draw body 
		GUI.DrawTexture(bodyLayoutRect, bodyLayout);
		
		// back button
		GUIStyle buttonStyle = new GUIStyle();
		// The style is rebuilt every frame. The pack buttons reuse it later and overwrite these
		// backgrounds.
		buttonStyle.hover.background = back;
		buttonStyle.active.background = back;
		buttonStyle.normal.background = back;
		
		if( GUI.Button(backRect, string.Empty, buttonStyle) )
		{
			Application.LoadLevel("shop");
		}
		
		// coin icon
		GUI.DrawTexture(coinRect, coin);
		
		// Title label
		GUIStyle labelStyle = new GUIStyle();
		labelStyle.font = Resources.Load("Font/cartoonist_kooky") as Font;
		labelStyle.normal.textColor = Color.black;
		labelStyle.alignment = TextAnchor.MiddleLeft;
		labelStyle.hover.background = null;
		labelStyle.active.background = null;
		labelStyle.normal.background = null;
		labelStyle.fontSize = Mathf.FloorToInt(32f * scaleFactor);
		
		// The saved total is read each frame, so it changes on screen as soon as the handler from
		// Start writes a new value.
		GUI.Label(titleRect, PlayerPrefs.GetInt(KeyNames.SUM_COIN).ToString(), labelStyle);
		
		// coin packs
		labelStyle.font = Resources.Load("Font/sharkformalfunnyness") as Font;
		labelStyle.alignment = TextAnchor.MiddleCenter;
		labelStyle.fontSize = Mathf.FloorToInt(22f * scaleFactor);
		bool firstRow = true;
		
		Rect rowRect = moneyLayoutRect;
		// rowRect is a struct copy, so moving it leaves moneyLayoutRect intact for the next frame.
		// Each row after the first sits one row height plus 1% of screen height lower.
		foreach(Dictionary<string,object> item in itemList)
		{
			string title = (string) item["title"];
			int value = (int)item["value"];
			float price = (float)item["price"];
			string id = (string)item["id"];
			
			if( firstRow )
			{
				firstRow = false;
			}
			else
			{
				rowRect.y = rowRect.y  + rowRect.height + Screen.height*0.01f;
			}
			
			GUI.DrawTexture(rowRect, moneyLayout);
			
			iconCoinRect.y = rowRect.y + rowRect.height*0.5f - iconCoinRect.height*0.5f;
			GUI.DrawTexture(iconCoinRect, coin);
			
			labelInsideRect.y = rowRect.y + rowRect.height*0.5f;
			labelStyle.alignment = TextAnchor.MiddleLeft;
			GUI.Label(labelInsideRect, title, labelStyle);
			
			buttonInsideRect.y = rowRect.y + rowRect.height*0.5f - buttonInsideRect.height*0.5f;
			
			buttonStyle.alignment = TextAnchor.MiddleCenter;
			buttonStyle.hover.background = moneyButton[1];
			buttonStyle.active.background = moneyButton[0];
			buttonStyle.normal.background = moneyButton[1];
			// The label is the float price as text; for example, 0.99f shows as "$0.99".
			if( GUI.Button(buttonInsideRect, "$"+price, buttonStyle) )
			{
				// An id not matched below is only logged. A matched id starts a store purchase,
				// and the coins arrive through the balance-change handler added in Start.
				Debug.Log("Buying "+id);
				if( ("com.melbevik.jumpingjaxk.coin.500").Equals(id) )
				{
					debugStr = "Buying "+Soomla.Store.JalvizoAssets.COIN_PACK_500.ID;
					Soomla.Store.StoreInventory.BuyItem(Soomla.Store.JalvizoAssets.COIN_PACK_500.ItemId);
				}
				else
				if( ("com.melbevik.jumpingjaxk.coin.1000").Equals(id) )
				{
					Soomla.Store.StoreInventory.BuyItem(Soomla.Store.JalvizoAssets.COIN_PACK_1000.ItemId);
				}
				else
				if( "com.melbevik.jumpingjaxk.coin.1600".Equals(id) )
				{
					Soomla.Store.StoreInventory.BuyItem(Soomla.Store.JalvizoAssets.COIN_PACK_1600.ItemId);
				}
				else
				if( "com.melbevik.jumpingjaxk.coin.3500".Equals(id) )
				{
					Soomla.Store.StoreInventory.BuyItem(Soomla.Store.JalvizoAssets.COIN_PACK_3500.ItemId);
				}
				else
				if( "com.melbevik.jumpingjaxk.coin.10000".Equals(id) )
				{
					Soomla.Store.StoreInventory.BuyItem(Soomla.Store.JalvizoAssets.COIN_PACK_10000.ItemId);
				}
				else
				if( "com.melbevik.jumpingjaxk.coin.50000".Equals(id) )
				{
					Soomla.Store.StoreInventory.BuyItem(Soomla.Store.JalvizoAssets.COIN_PACK_50000.ItemId);
				}
				
			}
		}
	}
}
