/*
 * Draws an IMGUI shop screen with a coin and diamond balance panel and four booster rows, and lets
 * the player spend coins kept in PlayerPrefs on booster counts. Start reads the resolution type
 * and scale factor from GameState. The first OnGUI call uses that scale factor and the screen size
 * to build the fixed panel and row rectangles, and every later call only draws them. Each frame,
 * each row reads its lock status and count from PlayerPrefs. An enabled buy button calls BuyPower,
 * which either grants one booster for its price or opens the modal "not enough coin" dialog
 * through showDialog.
 */
using UnityEngine;
public class ShopScreenController : MonoBehaviour {
	/// <summary>
	/// Keys for GetTextureSize. bodyLayout, boosterPanel and layoutMask have no case there and
	/// would map to Vector2.zero.
	/// </summary>
	private enum TextureType
	{
		home,
		coinDiamondLayout,
		boosterLayout,
		moreCoin,
		moreDiamond,
		coinButton,
		bodyLayout,
		boosterPanel,
		layoutMask,
		iconLock,
        iconRedCape,
        iconTimer,
        iconDoubleScore,
        iconDoubleCoin,
        boosterQuantity,
        iconCoin,
        iconDiamond,
        close,
        ok,
        dialogBox
	}

	/// <summary>
	/// Selects which PlayerPrefs count BuyPower increments.
	/// </summary>
	private enum PowerType
	{
		redcape,
		timer,
		doublescore,
		doublecoin
	}

	/// <summary>
	/// Set in Start and used only to look up scaleFactor.
	/// </summary>
	private GameState.ResolutionType screenDPI;
	/// <summary>
	/// Multiplies every design-space size and font size. It stays 1 until Start runs, and the
	/// layout block reads it only on the first OnGUI call, so later changes resize fonts but not
	/// the cached rectangles.
	/// </summary>
	private float scaleFactor = 1f;//size
	
	//background
	public Texture2D bodyLayout;
	public Texture2D home;
	public Texture2D coinDiamondLayout;
	public Texture2D boosterLayout;
	/// <summary>
	/// Backgrounds for the MORE COINS and MORE DIAMONDS buttons: index 1 for normal and hover,
	/// index 0 for active, so the array needs at least two entries.
	/// </summary>
	public Texture2D[] blankButton;
	public Texture2D[] coinButton;	//[0]--> select [1]--> notselect
	
	//booster
	public Texture2D boosterPanel;
	public Texture2D greyBar;
	public Texture2D yellowBar;
	public Texture2D layoutMask;
	public Texture2D lockIcon;
	//icons
	public Texture2D iconRedCape;
	public Texture2D iconTimer;
	public Texture2D iconDoubleScore;
	public Texture2D iconDoubleCoin;
	public Texture2D boosterQuantity;
	public Texture2D iconCoin;
	public Texture2D iconDiamond;
	//unlock booster
	private bool showPanelRedCape;
	private bool showPanelTimer;
	private bool showPanelDoubleScore;
	private bool showPanelDoubleCoin;
	//ratio
	private Vector2 backgroundSize;
	/// <summary>
	/// Holds the design body size only until the layout block replaces it with the body size in
	/// screen pixels; every later use reads the screen-pixel value.
	/// </summary>
	private Vector2 bodySize;
	/// <summary>
	/// Fraction of the screen taken by the body, used to scale the body to any resolution.
	/// </summary>
	private Vector2 bodyRatio;
	//home
	private Vector2 homeRatio;
	//title
	private Vector2 titleRatio;
	//position
	private float xOffset;
	private float yOffset;
	//rectangle
	//body
	private Rect bodyLayoutRect;
	//home
	private Rect homeRect;
	//title
	private Rect titleRect;

	/// <summary>
	/// Gates the one-time layout block in OnGUI. The screen size is therefore read once, and a
	/// later resolution change keeps the first layout.
	/// </summary>
	private bool first = true;
	private Rect coinDiamondLayoutRect;
	private Rect coinCountRect;
	private Rect diamondCountRect;
	private Rect moreCoinButtonRect;
	private Rect moreDiamondButtonRect;
	private Rect iconCoinRect;
	private Rect iconDiamondRect;
	//red cape
	private Rect redCapeLayoutRect;
	private Rect redCapeLayoutDescRect;
	private Rect redCapeLayoutButtonRect;
	private Rect iconRedCapeRect;
	private Rect redCapeQuantityRect;
	//timer
	private Rect timerLayoutRect;
	private Rect timerLayoutDescRect;
	private Rect timerLayoutButtonRect;
	private Rect iconTimerRect;
	private Rect timerQuantityRect;
	//double score
	private Rect doubleScoreLayoutRect;
	private Rect doubleScoreLayoutDescRect;
	private Rect doubleScoreLayoutButtonRect;
	private Rect iconDoubleScoreRect;
	private Rect doubleScoreQuantityRect;
	//double coin
	private Rect doubleCoinLayoutRect;
	private Rect doubleCoinLayoutDescRect;
	private Rect doubleCoinLayoutButtonRect;
	private Rect iconDoubleCoinRect;
	private Rect doubleCoinQuantityRect;
	//pop up dialog
	public Texture2D[] buttonOk;
    public Texture2D closeImage;
    public Texture2D dialogMask;
	public Texture2D dialogBox;
	/// <summary>
	/// Modal flag. BuyPower sets it when coins run short and the dialog's close button clears it;
	/// while it is true every other button is drawn disabled.
	/// </summary>
	private bool showDialog = false;
	/// <summary>
	/// Texts shown in the dialog, filled by BuyPower just before showDialog is set.
	/// </summary>
	private string dialogTitle = string.Empty;
	private string dialogText = string.Empty;

	// Use this for initialization
	void Start () {
		// The layout in OnGUI depends on the scaleFactor computed here.
		screenDPI = GameState.GetResolutionType();
		scaleFactor = GameState.getScaleFactor(screenDPI);
	}

	/// <summary>
	/// Design-space pixel sizes for each texture; callers multiply them by scaleFactor. Types
	/// without a case here return Vector2.zero.
	/// </summary>
	private Vector2 GetTextureSize(TextureType textureType)
	{
		switch(textureType)
		{
		case TextureType.home:
			return new Vector2(42,42);
		case TextureType.coinDiamondLayout:
			return new Vector2(290,100);
		case TextureType.boosterLayout:
			return new Vector2(290,70);
		case TextureType.moreCoin:
			return new Vector2(115,35);
		case TextureType.moreDiamond:
			return new Vector2(115,35);
		case TextureType.coinButton:
			return new Vector2(80,38);
		case TextureType.iconLock:
			return new Vector2(32,32);
		case TextureType.iconRedCape:
			return new Vector2(35,52);
		case TextureType.iconTimer:
			return new Vector2(45.5f,51);
		case TextureType.iconDoubleScore:
			return new Vector2(57,52);
		case TextureType.iconDoubleCoin:
			return new Vector2(47.5f,52);
		case TextureType.boosterQuantity:
			return new Vector2(24,24);
		case TextureType.iconCoin:
			return new Vector2(32,32);
		case TextureType.iconDiamond:
			return new Vector2(40.7f,32);
		case TextureType.close:
			return new Vector2(32,32);
		case TextureType.ok:
			return new Vector2(116,42);
		case TextureType.dialogBox:
			return new Vector2(430,287);
		}
		return Vector2.zero;
	}
	
	/// <summary>
	/// Unity can call OnGUI several times per frame, once per GUI event such as layout, repaint and
	/// input. The layout block runs on the first call only; the drawing and click handling below
	/// run on every call.
	/// </summary>
	private void OnGUI()
	{

		if(first)//start when first time
		{

			// Flipped before the layout work so that no later call repeats it.
			first = !first;

			backgroundSize = new Vector2(768f,1048f);
			bodySize = new Vector2(728,983);

			// With the design sizes: 728/768 ≈ 0.948 wide and 983/1048 ≈ 0.938 high.
			bodyRatio = new Vector2(bodySize.x/backgroundSize.x,bodySize.y/backgroundSize.y);
			//body
			//home
			homeRatio = new Vector2(114f/bodySize.x,114f/bodySize.y);
			//title
			titleRatio = new Vector2(614f/bodySize.x,114f/bodySize.y);

			// From here on bodySize is in screen pixels. A 768×1048 screen gives back 728×983; a
			// 1080×1920 screen gives about 1023.8×1800.7.
			bodySize = new Vector2(Screen.width*bodyRatio.x,Screen.height*bodyRatio.y);

			// On a 768×1048 screen: (768−728)/2 = 20 and (1048−983)/2 = 32.5.
			xOffset = (Screen.width - bodySize.x)*0.5f;
			yOffset = (Screen.height - bodySize.y)*0.5f;
						//x
			float setX = xOffset;
			//y
			float setY = yOffset;
			//width
			float setWidth = bodySize.x;
			//height
			float setHeight = bodySize.y;
			bodyLayoutRect = new Rect(setX,setY,setWidth,setHeight);
			//	home
			Vector2 textureSize = GetTextureSize(TextureType.home);
			//width
			setWidth = textureSize.x*scaleFactor;
			//height
			setHeight = textureSize.y*scaleFactor;
			//x 
			setX = xOffset+Screen.width*homeRatio.x*0.5f - setWidth*0.5f;
			//y
			setY = yOffset+Screen.height*homeRatio.y*0.5f - setHeight*0.5f;
			
			homeRect = new Rect(setX,setY,setWidth,setHeight);
			
			
			//title
			//x
			setX = xOffset+Screen.width*homeRatio.x*0.5f;
			//y
			setY = yOffset;
			//width
			setWidth = Screen.width*titleRatio.x;
			//height
			setHeight = Screen.height*titleRatio.y;
			
			titleRect = new Rect(setX,setY,setWidth,setHeight);

			//coin diamond layout
			float boosterRatio = GetTextureSize(TextureType.boosterLayout).y
					/GetTextureSize(TextureType.coinDiamondLayout).y;
			// A 5% side padding makes rows 90% of the body width; vertical gaps are 1% of the
			// screen height each.
			float padding = 0.05f;
			float paddingYRatio = 0.01f;
			// Vertical budget: 88% of the body height, minus six 1% screen gaps, shared by one
			// panel and four booster rows: layoutHeight for the panel and boosterLayoutHeight for
			// each row. On a 1048-pixel screen: 983*0.88 = 865, minus 63 =
			// 802, /3.8 = about 211 for the panel and 148 for each row.
			float space = bodySize.y*0.88f;
			space -= (Screen.height*paddingYRatio*6);
			float layoutHeight = space/(1f+boosterRatio*4f);
			float boosterLayoutHeight = boosterRatio*layoutHeight;

			

			textureSize = GetTextureSize(TextureType.coinDiamondLayout);
			//width
			float originWidth = textureSize.x*scaleFactor;
			//height
			float originHeight = textureSize.y*scaleFactor;
			// Overwritten once the panel is fitted; the red cape row is then placed below this
			// height.
			float coinDiamondHeight = originHeight;
			//width
			float newWidth = bodySize.x*(1-padding*2);
			//height
			float newHeight = originHeight*newWidth/originWidth;
			
			originWidth = newWidth;
			
			// Too tall for its share, so the width shrinks in the same ratio: 655.2*211/225.9 ≈
			// 612 wide and 211 high, keeping the aspect.
			if(newHeight > layoutHeight)
			{
				originWidth = originWidth*(layoutHeight/newHeight);
				newHeight = layoutHeight;
			}
			coinDiamondHeight = newHeight;
			// The panel is split into equal left (coin) and right (diamond) halves; icons, counts
			// and buttons are placed within their half.
			float halfCoinWidth = originWidth*0.5f;
			float halfDiamondWidth = originWidth*0.5f;
			//x
			setX = xOffset+(bodySize.x - originWidth)*0.5f;
			//y
			setY = yOffset+Screen.height*titleRatio.y+Screen.height*paddingYRatio;
			
			coinDiamondLayoutRect = new Rect(setX,setY,originWidth,newHeight);
			//icon coin
			textureSize = GetTextureSize(TextureType.iconCoin);
			//width
			originWidth = textureSize.x*scaleFactor;
			//height
			originHeight = textureSize.y*scaleFactor;
			//x
			setX = coinDiamondLayoutRect.x+originWidth*0.3f;
			//y
			setY = coinDiamondLayoutRect.y+(coinDiamondLayoutRect.height*0.57f - originHeight)*0.6f;
			
			iconCoinRect = new Rect(setX,setY,originWidth,originHeight);
			//coin count
			setX = iconCoinRect.x+(iconCoinRect.width*1.2f);
			setY = iconCoinRect.y;
			// The count fills what is left of the half after the icon: at scale 1 in a 306-pixel
			// half, 306 − 48 = 258 wide.
			setWidth = halfCoinWidth-iconCoinRect.width*1.5f;
			setHeight = iconCoinRect.height;
			
			coinCountRect = new Rect(setX,setY,setWidth,setHeight);
			//icon diamond
			textureSize = GetTextureSize(TextureType.iconDiamond);
			//width
			originWidth = textureSize.x*scaleFactor;
			//height
			originHeight = textureSize.y*scaleFactor;
			//x
			setX = coinDiamondLayoutRect.x+halfCoinWidth+originWidth*0.3f;
			//y
			setY = coinDiamondLayoutRect.y+(coinDiamondLayoutRect.height*0.57f - originHeight)*0.6f;
			
			iconDiamondRect = new Rect(setX,setY,originWidth,originHeight);
			//diamond count
			setX = iconDiamondRect.x+(iconDiamondRect.width*1.2f);
			setY = iconDiamondRect.y;
			setWidth = halfDiamondWidth-iconDiamondRect.width*1.5f;
			setHeight = iconDiamondRect.height;
			
			diamondCountRect = new Rect(setX,setY,setWidth,setHeight);
			//more coin button from shop scene
			textureSize = GetTextureSize(TextureType.moreCoin);
			//width
			float moreButtonWidth = textureSize.x*scaleFactor;
			//height
			float moreButtonHeight = textureSize.y*scaleFactor;
			float paddingWidth = 0.02f;
			// Caps the button at 96% of a half panel, scaling the height in the same ratio. At
			// scale 1, 115 is well under 0.96*306 ≈ 294, so this only triggers at larger scale
			// factors.
			if(moreButtonWidth > halfCoinWidth - halfCoinWidth*paddingWidth*2)
			{
				newWidth = halfCoinWidth - halfCoinWidth*paddingWidth*2;
				newHeight = moreButtonHeight*(newWidth/moreButtonWidth);
				moreButtonHeight = newHeight;
				moreButtonWidth = newWidth;
			}
			setX = coinDiamondLayoutRect.x+(halfCoinWidth - moreButtonWidth)*0.5f;
			// The buttons start at 57% of the panel height, just below the icon band.
			setY = coinDiamondLayoutRect.y+coinDiamondLayoutRect.height*0.57f;
			
			moreCoinButtonRect = new Rect(setX,setY,moreButtonWidth,moreButtonHeight);

			// Starts from the coin button's possibly shrunk size. Both halves are equal, so the
			// diamond button ends up the same size and also reuses setY from the coin button.
			if(moreButtonWidth > halfDiamondWidth - halfDiamondWidth*paddingWidth*2)
			{
				newWidth = halfDiamondWidth - halfDiamondWidth*paddingWidth*2;
				newHeight = moreButtonHeight*(newWidth/moreButtonWidth);
				moreButtonHeight = newHeight;
				moreButtonWidth = newWidth;
			}

			// Centred within the right half.
			setX = coinDiamondLayoutRect.x+halfCoinWidth+(halfDiamondWidth - moreButtonWidth)*0.5f;
			
			moreDiamondButtonRect = new Rect(setX,setY,moreButtonWidth,moreButtonHeight);

			//red cape
			textureSize = GetTextureSize(TextureType.boosterLayout);
			//width
			originWidth = textureSize.x*scaleFactor;
			//height
			originHeight = textureSize.y*scaleFactor;
			
			newWidth = bodySize.x*(1-padding*2);			
			// The same fitting as the panel, with the 290:70 aspect: 655.2 wide gives about 158.2
			// high, which the cap below cuts to 148, giving a width of about 613.
			newHeight = originHeight*newWidth/originWidth;
			
			originWidth = newWidth;
			
			// Each booster row is fitted like the panel: 90% of body width, then capped to
			// boosterLayoutHeight in height.
			if(newHeight > boosterLayoutHeight)
			{
				originWidth = originWidth*(boosterLayoutHeight/newHeight);
				newHeight = boosterLayoutHeight;
			}
			
			// Centred in the body. The later rows use Screen.width*bodyRatio.x instead, which is
			// the same value as bodySize.x after the resize above.
			setX = xOffset+(bodySize.x - originWidth)*0.5f;
			// The first row starts under the panel's fitted height plus one 1% gap; each later row
			// stacks under the one before it.
			setY = coinDiamondLayoutRect.y+coinDiamondHeight+Screen.height*paddingYRatio;
			
			redCapeLayoutRect = new Rect(setX,setY,originWidth,newHeight);
			//icon red cape
			textureSize = GetTextureSize(TextureType.iconRedCape);
			//width
			originWidth = textureSize.x*scaleFactor;
			//height
			originHeight = textureSize.y*scaleFactor;
			
			// 5% inset from the row's left edge and centred vertically.
			setX = redCapeLayoutRect.x + redCapeLayoutRect.width*0.05f;
			setY = redCapeLayoutRect.y + redCapeLayoutRect.height*0.5f - originHeight*0.5f;
			
			iconRedCapeRect = new Rect(setX,setY,originWidth,originHeight);
			//red cape quantity
			textureSize = GetTextureSize(TextureType.boosterQuantity);
			//width
			originWidth = textureSize.x*scaleFactor;
			//height
			originHeight = textureSize.y*scaleFactor;
			
			// The count badge overlaps the icon's bottom-right corner, sticking out by half its
			// width and sitting three quarters of its height above the icon's bottom.
			setX = iconRedCapeRect.x + iconRedCapeRect.width - originWidth*0.5f;
			setY = iconRedCapeRect.y + iconRedCapeRect.height - originHeight*0.75f;
			
			redCapeQuantityRect = new Rect(setX,setY,originWidth,originHeight);
			//button
			textureSize = GetTextureSize(TextureType.coinButton);
			//width
			moreButtonWidth = textureSize.x*scaleFactor;
			//height
			moreButtonHeight = textureSize.y*scaleFactor;
			
			// Right-aligned with a margin of 10% of the button's own width, and centred
			// vertically.
			setX = redCapeLayoutRect.x + redCapeLayoutRect.width - moreButtonWidth*1.1f;
			setY = redCapeLayoutRect.y + redCapeLayoutRect.height*0.5f - moreButtonHeight*0.5f;
			
			redCapeLayoutButtonRect = new Rect(setX,setY,moreButtonWidth,moreButtonHeight);

			//desc
			setWidth = (
				redCapeLayoutRect.width -
					(
						iconRedCapeRect.width +
                        redCapeLayoutRect.width*0.05f +
						moreButtonWidth*1.1f
					)
				)*0.95f;

			setHeight = redCapeLayoutRect.height;
			
			// Starts a tenth of an icon width past the icon.
			setX = iconRedCapeRect.x+iconRedCapeRect.width*1.1f;
			setY = redCapeLayoutRect.y;
			
			redCapeLayoutDescRect = new Rect(setX,setY,setWidth,setHeight);
			//timer
			textureSize = GetTextureSize(TextureType.boosterLayout);
			//width
			originWidth = textureSize.x*scaleFactor;
			//height
			originHeight = textureSize.y*scaleFactor;
			
			// Repeats the red cape row fitting; every row gets the same size because the inputs do
			// not change.
			newWidth = bodySize.x*(1-padding*2);			
			newHeight = originHeight*newWidth/originWidth;
			
			originWidth = newWidth;
			
			if(newHeight > boosterLayoutHeight)
			{
				originWidth = originWidth*(boosterLayoutHeight/newHeight);
				newHeight = boosterLayoutHeight;
			}
			
			setX = xOffset+(Screen.width*bodyRatio.x - originWidth)*0.5f;
			// Stacked under the red cape row plus a 1% gap.
			setY = redCapeLayoutRect.y+redCapeLayoutRect.height+Screen.height*paddingYRatio;
			
			timerLayoutRect = new Rect(setX,setY,originWidth,newHeight);
			//icon timer
			textureSize = GetTextureSize(TextureType.iconTimer);
			//width
			originWidth = textureSize.x*scaleFactor;
			//height
			originHeight = textureSize.y*scaleFactor;
			
			setX = timerLayoutRect.x + timerLayoutRect.width*0.05f;
			setY = timerLayoutRect.y + timerLayoutRect.height*0.5f - originHeight*0.5f;
			
			iconTimerRect = new Rect(setX,setY,originWidth,originHeight);
			//timer quantity
			textureSize = GetTextureSize(TextureType.boosterQuantity);
			//width
			originWidth = textureSize.x*scaleFactor;
			//height
			originHeight = textureSize.y*scaleFactor;
			
			setX = iconTimerRect.x + iconTimerRect.width - originWidth*0.5f;
			setY = iconTimerRect.y + iconTimerRect.height - originHeight*0.75f;
			
			timerQuantityRect = new Rect(setX,setY,originWidth,originHeight);
			//button
			textureSize = GetTextureSize(TextureType.coinButton);
			//width
			moreButtonWidth = textureSize.x*scaleFactor;
			//height
			moreButtonHeight = textureSize.y*scaleFactor;
			
			setX = timerLayoutRect.x + timerLayoutRect.width - moreButtonWidth*1.1f;
			setY = timerLayoutRect.y + timerLayoutRect.height*0.5f - moreButtonHeight*0.5f;
			
			timerLayoutButtonRect = new Rect(setX,setY,moreButtonWidth,moreButtonHeight);
			
			//desc
			setWidth = (
				timerLayoutRect.width -
					(
						iconTimerRect.width +
                        timerLayoutRect.width*0.05f +
						moreButtonWidth*1.1f
						)
				)*0.95f;
			
			setHeight = timerLayoutRect.height;
			
			setX = iconTimerRect.x+iconTimerRect.width*1.1f;
			setY = timerLayoutRect.y;
			
			timerLayoutDescRect = new Rect(setX,setY,setWidth,setHeight);
			//double score
			textureSize = GetTextureSize(TextureType.boosterLayout);
			//width
			originWidth = textureSize.x*scaleFactor;
			//height
			originHeight = textureSize.y*scaleFactor;
			
			newWidth = bodySize.x*(1-padding*2);			
			newHeight = originHeight*newWidth/originWidth;
			
			originWidth = newWidth;
			
			if(newHeight > boosterLayoutHeight)
			{
				originWidth = originWidth*(boosterLayoutHeight/newHeight);
				newHeight = boosterLayoutHeight;
			}
			
			setX = xOffset+(Screen.width*bodyRatio.x  - originWidth)*0.5f;
			// Stacked under the timer row.
			setY = timerLayoutRect.y+timerLayoutRect.height+Screen.height*paddingYRatio;
			
			doubleScoreLayoutRect = new Rect(setX,setY,originWidth,newHeight);
			//icon double score
			textureSize = GetTextureSize(TextureType.iconDoubleScore);
			//width
			originWidth = textureSize.x*scaleFactor;
			//height
			originHeight = textureSize.y*scaleFactor;
			
			setX = doubleScoreLayoutRect.x + doubleScoreLayoutRect.width*0.05f;
			setY = doubleScoreLayoutRect.y + doubleScoreLayoutRect.height*0.5f - originHeight*0.5f;
			
			iconDoubleScoreRect = new Rect(setX,setY,originWidth,originHeight);
			//double score quantity
			textureSize = GetTextureSize(TextureType.boosterQuantity);
			//width
			originWidth = textureSize.x*scaleFactor;
			//height
			originHeight = textureSize.y*scaleFactor;
			
			setX = iconDoubleScoreRect.x + iconDoubleScoreRect.width - originWidth*0.5f;
			setY = iconDoubleScoreRect.y + iconDoubleScoreRect.height - originHeight*0.75f;
			
			doubleScoreQuantityRect = new Rect(setX,setY,originWidth,originHeight);
			//button
			textureSize = GetTextureSize(TextureType.coinButton);
			//width
			moreButtonWidth = textureSize.x*scaleFactor;
			//height
			moreButtonHeight = textureSize.y*scaleFactor;
			
			setX = doubleScoreLayoutRect.x + doubleScoreLayoutRect.width - moreButtonWidth*1.1f;
			setY = doubleScoreLayoutRect.y + doubleScoreLayoutRect.height*0.5f - moreButtonHeight*0.5f;
			
			doubleScoreLayoutButtonRect = new Rect(setX,setY,moreButtonWidth,moreButtonHeight);
			//desc
			setWidth = (doubleScoreLayoutRect.width - (
				doubleScoreLayoutRect.width*0.05f + iconDoubleScoreRect.width + moreButtonWidth*1.1f
				))*0.95f;
			
			setHeight = doubleScoreLayoutRect.height;
			
			setX = iconDoubleScoreRect.x+iconDoubleScoreRect.width*1.1f;
			setY = doubleScoreLayoutRect.y;
			
			doubleScoreLayoutDescRect = new Rect(setX,setY,setWidth,setHeight);
			//double coin
			textureSize = GetTextureSize(TextureType.boosterLayout);
			//width
			originWidth = textureSize.x*scaleFactor;
			//height
			originHeight = textureSize.y*scaleFactor;
			
			newWidth = bodySize.x*(1-padding*2);			
			newHeight = originHeight*newWidth/originWidth;
			
			originWidth = newWidth;
			
			if(newHeight > boosterLayoutHeight)
			{
				originWidth = originWidth*(boosterLayoutHeight/newHeight);
				newHeight = boosterLayoutHeight;
			}
			
			setX = xOffset+(Screen.width*bodyRatio.x - originWidth)*0.5f;
			// Stacked under the double score row, so the fourth row ends about six gaps and 88% of
			// the body below the top of the title band.
			setY = doubleScoreLayoutRect.y+doubleScoreLayoutRect.height+Screen.height*paddingYRatio;
			
			doubleCoinLayoutRect = new Rect(setX,setY,originWidth,newHeight);
            //icon double coin
            textureSize = GetTextureSize(TextureType.iconDoubleCoin);
            //width
            originWidth = textureSize.x * scaleFactor;
            //height
            originHeight = textureSize.y * scaleFactor;

            setX = doubleCoinLayoutRect.x + doubleCoinLayoutRect.width * 0.05f;
            setY = doubleCoinLayoutRect.y + doubleCoinLayoutRect.height * 0.5f - originHeight * 0.5f;

            iconDoubleCoinRect = new Rect(setX, setY, originWidth, originHeight);
            //double coin quantity
            textureSize = GetTextureSize(TextureType.boosterQuantity);
            //width
            originWidth = textureSize.x * scaleFactor;
            //height
            originHeight = textureSize.y * scaleFactor;

            setX = iconDoubleCoinRect.x + iconDoubleCoinRect.width - originWidth * 0.5f;
            setY = iconDoubleCoinRect.y + iconDoubleCoinRect.height - originHeight * 0.75f;

            doubleCoinQuantityRect = new Rect(setX, setY, originWidth, originHeight);
            //button
            textureSize = GetTextureSize(TextureType.coinButton);
            //width
            moreButtonWidth = textureSize.x * scaleFactor;
            //height
            moreButtonHeight = textureSize.y * scaleFactor;

            setX = doubleCoinLayoutRect.x + doubleCoinLayoutRect.width - moreButtonWidth * 1.1f;
            setY = doubleCoinLayoutRect.y + doubleCoinLayoutRect.height * 0.5f - moreButtonHeight * 0.5f;

            doubleCoinLayoutButtonRect = new Rect(setX, setY, moreButtonWidth, moreButtonHeight);
            //desc
            setWidth = (doubleCoinLayoutRect.width - (
                iconDoubleCoinRect.width + doubleCoinLayoutRect.width * 0.05f + moreButtonWidth * 1.1f
                )) * 0.95f;

            setHeight = doubleCoinLayoutRect.height;

            setX = iconDoubleCoinRect.x + iconDoubleCoinRect.width * 1.1f;
            setY = doubleCoinLayoutRect.y;

            doubleCoinLayoutDescRect = new Rect(setX, setY, setWidth, setHeight);
		}//end first

		//background
		GUI.DrawTexture(bodyLayoutRect,bodyLayout);

		//home
        GUIStyle homeButton = new GUIStyle();
        // The same texture for every state, so hover and press show no visual change.
        homeButton.hover.background = home;
        homeButton.active.background = home;
        homeButton.normal.background = home;
        // While the dialog is open the home image is drawn as a plain texture, so it cannot be
        // clicked.
        if (showDialog)
        {
            GUI.DrawTexture(homeRect, home);
        }
        else if (GUI.Button(homeRect, string.Empty, homeButton))//to WelcomeBack
        {
            // Leaves the shop by loading the scene with this name.
            Application.LoadLevel("Welcome-scene");
        }

		//title
		GUIStyle titleStyle = new GUIStyle();
		// Loaded from a Resources folder by path on every call; the cast assumes the asset there
		// is a Font.
		titleStyle.font = (Font)Resources.Load("Font/cartoonist_kooky");
		titleStyle.normal.textColor = Color.black;
		titleStyle.alignment = TextAnchor.MiddleCenter;
		titleStyle.hover.background = null;
		titleStyle.active.background = null;
		titleStyle.normal.background = null;
        // Font sizes scale with the same factor as the textures, rounded down: 36 at scale 1.5
        // gives 54.
        titleStyle.fontSize = Mathf.FloorToInt(36 * scaleFactor);
		GUI.Label(titleRect,"SHOP",titleStyle);
		GUI.DrawTexture(coinDiamondLayoutRect,coinDiamondLayout);
		GUI.DrawTexture(iconCoinRect,iconCoin);
		// titleStyle is reused and changed for every later label. Settings such as wordWrap and
		// the backgrounds persist until set again, so each section resets what it needs before
		// drawing.
		titleStyle.alignment = TextAnchor.MiddleLeft;
		titleStyle.fontSize = Mathf.FloorToInt(24*scaleFactor);
		// Read from PlayerPrefs on every call; a missing key reads as 0, so a fresh install shows
		// 0.
		GUI.Label(coinCountRect,PlayerPrefs.GetInt(KeyNames.SUM_COIN).ToString(),titleStyle);
		GUI.DrawTexture(iconDiamondRect,iconDiamond);
		titleStyle.fontSize = Mathf.FloorToInt(24*scaleFactor);
		GUI.Label(diamondCountRect,PlayerPrefs.GetInt(KeyNames.SUM_DIAMOND).ToString(),titleStyle);
		//more button
		GUIStyle moreButton = new GUIStyle();
		moreButton.hover.background = blankButton[1];
		moreButton.active.background = blankButton[0];
		moreButton.normal.background = blankButton[1];
		moreButton.font = (Font)Resources.Load("Font/sharkformalfunnyness");
		moreButton.normal.textColor = Color.black;
		moreButton.alignment = TextAnchor.MiddleCenter;
		moreButton.stretchHeight = true;
		moreButton.stretchWidth = true;


		moreButton.fontSize = Mathf.FloorToInt(16*scaleFactor);
        if (showDialog)
        {
            // Drawn disabled rather than skipped, so the buttons stay visible under the dialog but
            // ignore input; GUI.enabled is restored right after.
            GUI.enabled = false;
            GUI.Button(moreCoinButtonRect, "MORE COINS", moreButton);

            GUI.Button(moreDiamondButtonRect, "MORE DIAMONDS", moreButton);
            GUI.enabled = true;
        }
        else {
            if (GUI.Button(moreCoinButtonRect, "MORE COINS", moreButton))
            {
                // Each button loads its own coin or diamond purchase scene.
                Application.LoadLevel("shop-coin");
            }
            if (GUI.Button(moreDiamondButtonRect, "MORE DIAMONDS", moreButton))
            {
                Application.LoadLevel("shop-diamond");
            }
        }
		//red cape
		float quantityFont = 14f;
		GUI.DrawTexture(redCapeLayoutRect,boosterLayout);
		GUI.DrawTexture(iconRedCapeRect,iconRedCape);
		// The count badge is shown only for a positive count; zero or a missing key shows no
		// badge.
		if(PlayerPrefs.GetInt(KeyNames.COUNT_POWER_RED_CAPE) > 0)
		{
			titleStyle.normal.textColor = Color.white;
			titleStyle.fontSize = Mathf.FloorToInt(quantityFont*scaleFactor);
			titleStyle.hover.background = boosterQuantity;
			titleStyle.active.background = boosterQuantity;
			titleStyle.normal.background = boosterQuantity;
			GUI.Label(redCapeQuantityRect,PlayerPrefs.GetInt(KeyNames.COUNT_POWER_RED_CAPE).ToString(),titleStyle);
		}
		//desc
		int descFont = Mathf.FloorToInt(18*scaleFactor);
		titleStyle.alignment = TextAnchor.MiddleCenter;
		titleStyle.fontSize = descFont;
		titleStyle.normal.textColor = Color.black;
		titleStyle.hover.background = null;
		titleStyle.active.background = null;
		titleStyle.normal.background = null;
		titleStyle.wordWrap = true;
		GUI.Label(redCapeLayoutDescRect,"Immune to all harm and fly",titleStyle);
		//button
		moreButton.hover.background = coinButton[1];
		moreButton.active.background = coinButton[0];
		moreButton.normal.background = coinButton[1];
		moreButton.alignment = TextAnchor.MiddleCenter;
		// A status of 0, which is also what a missing key reads as, counts as locked.
		if(PlayerPrefs.GetInt(KeyNames.STATUS_POWER_REDCAPE) == 0)//lock
		{
            GUI.enabled = false;
            GUI.Button(redCapeLayoutButtonRect, "  " + GameSetting.PRICE_10_SEC_RED_CAPE, moreButton);
            GUI.enabled = true;
            //mask
            GUI.DrawTexture(redCapeLayoutRect,layoutMask);
			//icon
			Vector2 textureSize = GetTextureSize(TextureType.iconLock);
			//width
			float originWidth = textureSize.x*scaleFactor;
			//height
			float originHeight = textureSize.y*scaleFactor;
			
			// Lock icon inset 0.3 of its own width from the row's left edge and centred
			// vertically.
			float setX = redCapeLayoutRect.x + originWidth*0.3f;
			float setY = redCapeLayoutRect.y + redCapeLayoutRect.height*0.5f - originHeight*0.5f;
			
			GUI.DrawTexture(new Rect(setX, setY ,originWidth , originHeight) ,lockIcon);
			//desc
			titleStyle.normal.textColor = Color.white;
			titleStyle.alignment = TextAnchor.MiddleCenter;
			titleStyle.fontSize = descFont;
			titleStyle.hover.background = null;
			titleStyle.active.background = null;
			titleStyle.normal.background = null;
			// Drawn after the mask, so the white unlock text sits above the masked description.
			GUI.Label(new Rect(setX+originWidth*1.2f,redCapeLayoutRect.y,
				redCapeLayoutRect.width - originWidth*1.5f,redCapeLayoutRect.height),
				"Achieve " + GameSetting.SCORE_TO_UNLOCK_RED_CAPE + " score to unlock!",titleStyle);
		}
        else if (showDialog)
        {
            GUI.enabled = false; 
            GUI.Button(redCapeLayoutButtonRect, "  " + GameSetting.PRICE_10_SEC_RED_CAPE, moreButton);
            GUI.enabled = true;
        }
		else if(GUI.Button(redCapeLayoutButtonRect, "  " + GameSetting.PRICE_10_SEC_RED_CAPE, moreButton))
		{
            BuyPower(PowerType.redcape, GameSetting.PRICE_10_SEC_RED_CAPE);
		}
		//timer
		GUI.DrawTexture(timerLayoutRect,boosterLayout);
		GUI.DrawTexture(iconTimerRect,iconTimer);
		if(PlayerPrefs.GetInt(KeyNames.COUNT_POWER_TIMER) > 0)
		{
			titleStyle.fontSize = Mathf.FloorToInt(quantityFont*scaleFactor);
			titleStyle.normal.textColor = Color.white;
			titleStyle.hover.background = boosterQuantity;
			titleStyle.active.background = boosterQuantity;
			titleStyle.normal.background = boosterQuantity;
			GUI.Label(timerQuantityRect,PlayerPrefs.GetInt(KeyNames.COUNT_POWER_TIMER).ToString(),titleStyle);
		}
		// For the timer, a locked status only disables the controls through GUI.enabled; no mask
		// or unlock text is drawn.
		if(PlayerPrefs.GetInt(KeyNames.STATUS_POWER_TIMER) == 0)//lock
		{
            // Left false through the description label below, so a locked timer row shows greyed
            // text as well as a greyed button.
            GUI.enabled = false;
		}
		//desc
		titleStyle.alignment = TextAnchor.MiddleCenter;
		titleStyle.normal.textColor = Color.black;
		titleStyle.fontSize = descFont;
		titleStyle.hover.background = null;
		titleStyle.active.background = null;
		titleStyle.normal.background = null;
		titleStyle.wordWrap = true;
		GUI.Label(timerLayoutDescRect,"Slow down speed",titleStyle);
		//button
		moreButton.hover.background = coinButton[1];
		moreButton.active.background = coinButton[0];
		moreButton.normal.background = coinButton[1];
		moreButton.alignment = TextAnchor.MiddleCenter;
		// True only when the row is unlocked and no dialog is open.
		GUI.enabled = GUI.enabled && !showDialog;
		if(GUI.Button(timerLayoutButtonRect, "  " + GameSetting.PRICE_10_SEC_TIMER, moreButton))
		{
            BuyPower(PowerType.timer, GameSetting.PRICE_10_SEC_TIMER);
		}
        // Reset so the disabled state does not leak into the next row.
        GUI.enabled = true;
		//double score
		GUI.DrawTexture(doubleScoreLayoutRect,boosterLayout);
		GUI.DrawTexture(iconDoubleScoreRect,iconDoubleScore);
		if(PlayerPrefs.GetInt(KeyNames.COUNT_POWER_DOUBLE_SCORE) > 0)
		{
			titleStyle.fontSize = Mathf.FloorToInt(quantityFont*scaleFactor);
			titleStyle.normal.textColor = Color.white;
			titleStyle.hover.background = boosterQuantity;
			titleStyle.active.background = boosterQuantity;
			titleStyle.normal.background = boosterQuantity;
			GUI.Label(doubleScoreQuantityRect,PlayerPrefs.GetInt(KeyNames.COUNT_POWER_DOUBLE_SCORE).ToString(),titleStyle);
		}
		//desc
		titleStyle.alignment = TextAnchor.MiddleCenter;
		titleStyle.normal.textColor = Color.black;
		titleStyle.fontSize = descFont;
		titleStyle.hover.background = null;
		titleStyle.active.background = null;
		titleStyle.normal.background = null;
		titleStyle.wordWrap = true;
        if (PlayerPrefs.GetInt(KeyNames.STATUS_POWER_DOUBLESCORE) == 0)
        {
            // Set before the description label, so a locked double score row greys both its text
            // and its button.
            GUI.enabled = false;
        }
        GUI.Label(doubleScoreLayoutDescRect, "Score acquired x2", titleStyle);
		//button
		moreButton.hover.background = coinButton[1];
		moreButton.active.background = coinButton[0];
		moreButton.normal.background = coinButton[1];
		moreButton.alignment = TextAnchor.MiddleCenter;
		// Same combination as the timer row: clickable only when unlocked and no dialog is open.
		GUI.enabled = GUI.enabled && !showDialog;
		if(GUI.Button(doubleScoreLayoutButtonRect, "  " + GameSetting.PRICE_10_SEC_DOUBLE_SCORE, moreButton))
		{
            BuyPower(PowerType.doublescore, GameSetting.PRICE_10_SEC_DOUBLE_SCORE);
		}
        // Reset before the double coin row.
        GUI.enabled = true;
		//double coin
		GUI.DrawTexture(doubleCoinLayoutRect,boosterLayout);
		GUI.DrawTexture(iconDoubleCoinRect,iconDoubleCoin);
		if(PlayerPrefs.GetInt(KeyNames.COUNT_POWER_DOUBLE_COIN) > 0)
		{
			titleStyle.fontSize = Mathf.FloorToInt(quantityFont*scaleFactor);
			titleStyle.normal.textColor = Color.white;
			titleStyle.hover.background = boosterQuantity;
			titleStyle.active.background = boosterQuantity;
			titleStyle.normal.background = boosterQuantity;
			GUI.Label(doubleCoinQuantityRect,PlayerPrefs.GetInt(KeyNames.COUNT_POWER_DOUBLE_COIN).ToString(),titleStyle);
		}
		//desc
		titleStyle.alignment = TextAnchor.MiddleCenter;
		titleStyle.normal.textColor = Color.black;
		titleStyle.fontSize = descFont;
		titleStyle.hover.background = null;
		titleStyle.active.background = null;
		titleStyle.normal.background = null;
		titleStyle.wordWrap = true;
		GUI.Label(doubleCoinLayoutDescRect,"Coin obtained x2",titleStyle);
		//button
		moreButton.hover.background = coinButton[1];
		moreButton.active.background = coinButton[0];
		moreButton.normal.background = coinButton[1];
		moreButton.alignment = TextAnchor.MiddleCenter;
		// Double coin follows the red cape pattern when locked or under the dialog.
		if(PlayerPrefs.GetInt(KeyNames.STATUS_POWER_DOUBLECOIN) == 0)//lock
		{
            GUI.enabled = false;
			GUI.Button(doubleCoinLayoutButtonRect, "  " + GameSetting.PRICE_10_SEC_DOUBLE_COIN, moreButton);
            GUI.enabled = true;
            //mask
			GUI.DrawTexture(doubleCoinLayoutRect,layoutMask);
			//icon
			Vector2 textureSize = GetTextureSize(TextureType.iconLock);
			//width
			float originWidth = textureSize.x*scaleFactor;
			//height
			float originHeight = textureSize.y*scaleFactor;
			
			float setX = doubleCoinLayoutRect.x + originWidth*0.3f;
			float setY = doubleCoinLayoutRect.y + doubleCoinLayoutRect.height*0.5f - originHeight*0.5f;
			
			GUI.DrawTexture(new Rect(setX, setY ,originWidth , originHeight) ,lockIcon);
			//desc
			titleStyle.normal.textColor = Color.white;
			titleStyle.alignment = TextAnchor.MiddleCenter;
			titleStyle.fontSize = descFont;
			titleStyle.hover.background = null;
			titleStyle.active.background = null;
			titleStyle.normal.background = null;
			GUI.Label(new Rect(setX+originWidth*1.2f,doubleCoinLayoutRect.y,
				doubleCoinLayoutRect.width - originWidth*1.5f,doubleCoinLayoutRect.height),
				"Achieve "+ GameSetting.SCORE_TO_UNLOCK_DOUBLE_COIN +" score to unlock!",titleStyle);
		}
        else if (showDialog)
        {
            GUI.enabled = false;
            GUI.Button(doubleCoinLayoutButtonRect, "  " + GameSetting.PRICE_10_SEC_DOUBLE_COIN, moreButton);
            GUI.enabled = true;
        }
		else if(GUI.Button(doubleCoinLayoutButtonRect, "  " + GameSetting.PRICE_10_SEC_DOUBLE_COIN, moreButton))
		{
            BuyPower(PowerType.doublecoin, GameSetting.PRICE_10_SEC_DOUBLE_COIN);
		}
		//popup not coin
		if(showDialog)
		{
			// The full-screen mask covers the whole shop behind the box.
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),dialogMask);
            Vector2 textureSize = GetTextureSize(TextureType.dialogBox);
            float newWidth = textureSize.x * scaleFactor;
            float newHeight = textureSize.y * scaleFactor;
            // Caps the box at 80% of the screen width, keeping the aspect. 430 at scale 2 is 860
            // on a 768-pixel screen, so the box becomes 614.4 wide and 287*2*614.4/860 ≈ 410 high.
            if (newWidth > Screen.width * 0.8f)
            {
                float maxWidth = Screen.width * 0.8f;
                newHeight *= (maxWidth / newWidth);
                newWidth = maxWidth;
            }
            float setX = Screen.width * 0.5f - newWidth * 0.5f;
            // Centred horizontally, with its centre at 40% of the screen height.
            float setY = Screen.height * 0.4f - newHeight * 0.5f;
            GUI.DrawTexture(new Rect(setX,setY,newWidth,newHeight), dialogBox);

            textureSize = GetTextureSize(TextureType.close);
            float closeWidth = textureSize.x * scaleFactor;
            float closeHeight = textureSize.y * scaleFactor;
            moreButton.hover.background = closeImage;
            moreButton.active.background = closeImage;
            moreButton.normal.background = closeImage;
            // Top-right corner, inset 1.2 close-button widths from the right and 0.2 of its height
            // from the top.
            float xpos = setX + newWidth - closeWidth * 1.2f; 
            float ypos = setY + closeHeight * 0.2f;
            if (GUI.Button(new Rect(xpos, ypos, closeWidth, closeHeight), string.Empty, moreButton))
            {
                // The other buttons become active again from the next OnGUI call.
                showDialog = false;
            }

            float positionX = setX;
            // The title occupies the band from 17.5% to 37.5% of the box height.
            float positionY = setY + newHeight * 0.175f;
            float labelWidth = newWidth;
            float labelHeight = newHeight * 0.2f;
            titleStyle.normal.textColor = Color.black;
            titleStyle.fontSize = Mathf.FloorToInt(30 * scaleFactor);
            titleStyle.alignment = TextAnchor.UpperCenter;
            titleStyle.hover.background = null;
            titleStyle.active.background = null;
            titleStyle.normal.background = null;
            GUI.Label(new Rect(positionX, positionY, labelWidth, labelHeight), this.dialogTitle, titleStyle);

            positionX = setX;
            // The body text starts at 45% of the box height, is 85% of the box width centred, and
            // is 40% of the height tall.
            positionY = setY + newHeight * 0.45f;
            labelWidth = newWidth * 0.85f;
            positionX = setX + (newWidth - labelWidth) * 0.5f;
            labelHeight = newHeight * 0.4f;
            titleStyle.normal.textColor = Color.black;
            titleStyle.hover.background = null;
            titleStyle.active.background = null;
            titleStyle.normal.background = null;
            titleStyle.alignment = TextAnchor.UpperCenter;
            titleStyle.fontSize = Mathf.FloorToInt(22 * scaleFactor);
            titleStyle.wordWrap = true;
            GUI.Label(new Rect(positionX, positionY, labelWidth, labelHeight), this.dialogText, titleStyle);

            textureSize = GetTextureSize(TextureType.ok);
            float buttonOkWidth = textureSize.x * scaleFactor;
            float buttonOkHeight = textureSize.y * scaleFactor;
            // buttonOk index 0 is the hover and pressed image and index 1 the normal one.
            moreButton.hover.background = buttonOk[0];
            moreButton.active.background = buttonOk[0];
            moreButton.normal.background = buttonOk[1];
            // Centred on the screen, which is also the box centre because the box is centred too.
            xpos = Screen.width * 0.5f - buttonOkWidth * 0.5f;
            // Sits near the bottom of the box, leaving 0.3 of the button height below it.
            ypos = setY + newHeight - buttonOkHeight * 1.3f; 
            if (GUI.Button(new Rect(xpos, ypos, buttonOkWidth, buttonOkHeight), string.Empty, moreButton))
            {

                // Sends the player to the coin purchase scene, the same one as MORE COINS.
                Application.LoadLevel("shop-coin");
            }
		}
	}

    /// <summary>
    /// Called from OnGUI when an enabled buy button is clicked. With enough coins it adds one to
    /// the chosen booster count and subtracts the price; otherwise it changes nothing in
    /// PlayerPrefs and opens the dialog.
    /// </summary>
    private void BuyPower(PowerType power, int coinPrice)
    {
        // An exact balance is enough: 100 coins at a price of 100 buys one booster and leaves 0.
        if (PlayerPrefs.GetInt(KeyNames.SUM_COIN) >= coinPrice)
        {
            // Only the count matching the given power type is incremented.
            switch (power)
            {
                case PowerType.redcape:
                    PlayerPrefs.SetInt(KeyNames.COUNT_POWER_RED_CAPE, PlayerPrefs.GetInt(KeyNames.COUNT_POWER_RED_CAPE) + 1);
                    break;
                case PowerType.timer:
                    PlayerPrefs.SetInt(KeyNames.COUNT_POWER_TIMER, PlayerPrefs.GetInt(KeyNames.COUNT_POWER_TIMER) + 1);
                    break;
                case PowerType.doublescore:
                    PlayerPrefs.SetInt(KeyNames.COUNT_POWER_DOUBLE_SCORE, PlayerPrefs.GetInt(KeyNames.COUNT_POWER_DOUBLE_SCORE) + 1);
                    break;
                case PowerType.doublecoin:
                    PlayerPrefs.SetInt(KeyNames.COUNT_POWER_DOUBLE_COIN, PlayerPrefs.GetInt(KeyNames.COUNT_POWER_DOUBLE_COIN) + 1);
                    break;
            }
            // Runs only after the count has been updated. Because the balance was checked above,
            // it cannot go below zero here for a non-negative price.
            PlayerPrefs.SetInt(KeyNames.SUM_COIN, PlayerPrefs.GetInt(KeyNames.SUM_COIN) - coinPrice);
        }
        else
        {
            //set Title dialog
            this.dialogTitle = "Not enough coin";
            //set Details
            this.dialogText = "Purchase coin now";
            // The rest of the current OnGUI call already sees this flag, so later rows are drawn
            // disabled and the dialog is drawn in the same call.
            this.showDialog = true;
        }
    }
}
