/*
 * Lets the player drag a card on a UI canvas, moving the card, thumb, hand and optional finger
 * images together, then easing them back after release. OnBeginDrag records where the pointer
 * started. OnDrag turns the pointer's offset from that point into a damped, clamped shift and
 * applies it to every image. OnEndDrag decides whether the card stays in the back layout and
 * starts the return animation that FixedUpdate runs toward the start or back positions. Restart
 * and BackHide jump straight to one of the two layouts, and AddClick wires a Button click that is
 * ignored while a drag is in progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIGame5DragCard : MonoBehaviour, IDragHandler,  IEndDragHandler , IBeginDragHandler{

	[SerializeField]
	private GameObject mCardGo;
	[SerializeField]
	private GameObject mHandGo;
	[SerializeField]
	private GameObject mThumbGo;
	[SerializeField]
	private GameObject mFingerGo;
	[SerializeField]
	private Transform mHandStartTf;
	[SerializeField]
	private Transform mThumbStartTf;
	[SerializeField]
	private RectTransform mFingerStartRtf;
	/// <summary>
	/// Card anchored position in the back layout. OnDrag adds the shift to it while mIsCardBack is
	/// set, and BackHide places the card here.
	/// </summary>
	public Vector2 mDragBackPtn = new Vector2(220f,5f);
	//角色手背示意
	public Vector2 mDragStartPtn = new Vector2(0f,5f);
	/// <summary>
	/// Back-layout positions of the hand, thumb and finger. They are the drag base while
	/// mIsCardBack is set and the return targets once mIsBackStart is cleared.
	/// </summary>
	public Vector2 mHandBackPtn = new Vector2(197f,-200f);
	public Vector2 mThumbBackPtn = new Vector2(197f,-200f);
	public Vector2 mFingerBackPtn = new Vector2(166f,-83f);
	//拿牌模式
    private bool mIsDragCard = true;
	//Card 模式
	private bool mIsBackStart = true;
	/// <summary>
	/// Raw pointer delta from mMoucePtn as of the last frame that moved the images. OnDrag compares
	/// the current delta with it to get the movement since then.
	/// </summary>
	private Vector2 moveOffset = new Vector2(0f,0f);
	//在边界鼠标的点
	private Vector2 mMoucePtn = new Vector2(0f,0f);
	// Use this for initialization
	void Start () {
	
	}


	public void OnBeginDrag (PointerEventData eventData)
	{
		// Matches by name only, so another object with the same name also passes.
		if(eventData.pointerDrag.name != gameObject.name) return;
		
		moveOffset = Vector2.zero;
		
		mIsDragNow = true;
		// Stores the press point in the parent's local space as the origin that every OnDrag delta
		// is measured from.
		RectTransformUtility.ScreenPointToLocalPointInRectangle (transform.parent .gameObject.GetComponent<RectTransform> (),eventData.position, eventData.enterEventCamera, out mMoucePtn);
	}
	public void OnDrag (PointerEventData eventData)
	{
		if(eventData.pointerDrag.name != gameObject.name) return;
		
		if(mIsDragCard){

			// Stops FixedUpdate's return animation so it does not fight the pointer.
			mIsDragBack = false;

			Vector2 pos;
			
			pos = new Vector2 ();
			
			if (RectTransformUtility.ScreenPointToLocalPointInRectangle (transform .parent .gameObject.GetComponent<RectTransform> (),eventData.position, eventData.enterEventCamera, out pos)) {
			
			
				//计算移动值
				Vector2 moveModulus = pos - mMoucePtn;
				
				// The first branch below is taken when the pointer moved left or up since the last
				// applied frame (x change <= 0 or y change >= 0). Moving right and down takes the
				// second branch, which always applies the shift.
				Vector2 posRole = Vector2.zero;
				//卡牌
				Vector2 thumbPos = Vector2.zero;
				//拇指
				Vector2 fingerPos = Vector2.zero;
				//食指
				Vector2 handPos = Vector2.zero;
				//手掌
				
				if (moveModulus.x - moveOffset.x <= 0||moveModulus.y - moveOffset .y >= 0) {
					
					// Damps the delta to the square root of its length times mMoveModulus, keeping
					// its direction. With the default 20, a 5-unit drag moves 10 units and an
					// 80-unit drag moves 40. A zero delta stays zero.
					moveModulus = moveModulus.normalized*Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(moveModulus.x,moveModulus.y) , Vector2.zero))*mMoveModulus);
					
					// Each axis is capped at 65 on its own, so the images never move more than 65
					// units from their base on either axis.
					moveModulus.x = Mathf.Clamp(moveModulus.x,-65f,65f);
					
					moveModulus.y = Mathf.Clamp(moveModulus.y,-65f,65f);
					
					
					
					posRole  = mCardGo.transform.GetComponent<RectTransform>().anchoredPosition; 
						
					thumbPos = mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition;
					
					if(mFingerGo!=null)
						fingerPos = mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition;
					
					handPos = mHandGo.transform.GetComponent<RectTransform>().anchoredPosition;
					
					

					// Once the card is left of -10 and above 15, the images are held in place and
					// the origin is rebased to pos - moveOffset. The next delta then equals the
					// last applied delta plus only the new movement.
					if(posRole.x<-10&&posRole.y>15){
						
						posRole  = mCardGo.transform.GetComponent<RectTransform>().anchoredPosition; 
						
						thumbPos = mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition;
						
						if(mFingerGo!=null)
							fingerPos = mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition;
						
						handPos = mHandGo.transform.GetComponent<RectTransform>().anchoredPosition;
						
						//卡牌做出判定之后还原位置
						
						mMoucePtn = pos - moveOffset;
			
						
						}else{
						
						// Positions are rebuilt from the base layout plus the shift on every
						// frame, not accumulated, so the images keep a fixed offset from the start
						// or back positions.
						posRole = mIsCardBack ? mDragBackPtn + moveModulus  : mDragStartPtn + moveModulus; 
						
						thumbPos = moveModulus + (mIsCardBack ? mThumbBackPtn : mThumbStartTf.GetComponent<RectTransform>().anchoredPosition);
						if(mFingerStartRtf!=null){
							fingerPos = moveModulus + (mIsCardBack ? mFingerBackPtn : mFingerStartRtf.anchoredPosition);
						}
						handPos = moveModulus + (mIsCardBack ? mHandBackPtn : mHandStartTf.GetComponent<RectTransform>().anchoredPosition);
						
						moveOffset = pos - mMoucePtn;
					}
				}else{
					
					moveModulus = moveModulus.normalized*Mathf.Sqrt(Mathf.Abs(Vector2.Distance(new Vector2(moveModulus.x,moveModulus.y) , Vector2.zero))*mMoveModulus);
					
					moveModulus.x = Mathf.Clamp(moveModulus.x,-65f,65f);
					
					moveModulus.y = Mathf.Clamp(moveModulus.y,-65f,65f);
					
					posRole = mIsCardBack ? mDragBackPtn + moveModulus  : mDragStartPtn + moveModulus; 

					thumbPos = moveModulus + (mIsCardBack ? mThumbBackPtn : mThumbStartTf.GetComponent<RectTransform>().anchoredPosition);
					if(mFingerStartRtf!=null){
						fingerPos = moveModulus + (mIsCardBack ? mFingerBackPtn : mFingerStartRtf.anchoredPosition);
					}
					handPos = moveModulus + (mIsCardBack ? mHandBackPtn : mHandStartTf.GetComponent<RectTransform>().anchoredPosition);

					moveOffset = pos - mMoucePtn;
				
				}
				
				
				
				mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = posRole; 
				
				mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition = thumbPos; 
				
				if(mFingerGo!=null)
				mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition = fingerPos; 
				
				mHandGo.transform.GetComponent<RectTransform>().anchoredPosition = handPos; 
				
				
				// With the start base x of 0, a shift clamped at ±65 leaves the card x at exactly
				// ±65. Because the comparison is exact, only values landing on these numbers
				// count.
				if(Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition .y)==60f||Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition .x)==65f){
					
					mIsDragBack = false;
				}
				
			}
		}
	
	}
	public void OnEndDrag (PointerEventData eventData)
	{
		
		if(eventData.pointerDrag.name != gameObject.name) return;
		
		if(mIsDragCard){
			
			// Starts the return animation in FixedUpdate.
			mIsDragBack = true;

			moveOffset = Vector2.zero;
			
			// Releasing the card on that edge switches to the back layout. mIsCardBack makes later
			// drags start from the back positions, and clearing mIsBackStart makes FixedUpdate
			// ease to them. Otherwise the images ease back to the start.
			if(Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition .y)==60f||Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition .x)==65f){
				
				mIsCardBack = true;
				
				mIsBackStart = false;
				
			}
			
		}
		
		// Cleared on every matching release, even when dragging is disabled, so OnClickUI accepts
		// clicks again.
		mIsDragNow = false;

	}
	
	
	#region//英雄讲牌	
	
	/// <summary>
	/// The Lerp factor per physics step is mBackSpeed times the step time. At a 0.02 s step, 10
	/// gives 0.2, so each step covers 20% of the remaining distance.
	/// </summary>
	public float mBackSpeed = 10;
	//退回速度

	
	public float mDeviation = 0.02f;
	//偏差距离

	
	public float mFarthestDistance = 200f;
	//最远距离

	
	public float mMoveModulus = 20f;
	//比例系数
	private bool mIsDragBack;


	/// <summary>
	/// Set when a drag ends on the edge or by BackHide. It selects the back positions as the base
	/// for OnDrag.
	/// </summary>
	private bool mIsCardBack;
	
	/// <summary>
	/// True from OnBeginDrag until release.
	/// </summary>
	private  bool mIsDragNow;
	
	void FixedUpdate()
	{
		
		
		if(mIsDragBack){
			
			
			
			 Vector3 mCardStartPtn =  mIsBackStart ? mDragStartPtn : mDragBackPtn; 
			
			Vector3 handPtn = mIsBackStart ? mHandStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mHandBackPtn;
			
			Vector3 thumbPtn = mIsBackStart ? mThumbStartTf.transform.GetComponent<RectTransform>().anchoredPosition : mThumbBackPtn;
			
			// Converting to Vector3 sets z to 0. The finger target stays (1,1,1) when there is no
			// finger start position.
			Vector3 fingerPtn =Vector3.one;
			
			if(mFingerStartRtf!=null){
				fingerPtn =  mIsBackStart ? mFingerStartRtf.anchoredPosition : mFingerBackPtn;
			}
			
			
			
			// Snaps all images to their targets once the card's local x is within 0.1 of the
			// target x. The Lerp below still runs once in this step.
			if(Mathf.Abs(  mCardGo.transform.localPosition.x - mCardStartPtn.x) <= 0.1f ){
				mCardGo.transform.GetComponent<RectTransform>().localPosition = mCardStartPtn;
				
				mHandGo.transform.GetComponent<RectTransform>().anchoredPosition = handPtn;
				
				mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition = thumbPtn;
				
				if(mFingerGo!=null)
					mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition = fingerPtn;
				
				mIsDragBack = false;
				
				
				
			}
			
			
			
			mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp (mCardGo.transform.GetComponent<RectTransform>().anchoredPosition , mCardStartPtn, mBackSpeed*Time .deltaTime);
			
			mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp (mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition , thumbPtn, mBackSpeed*Time .deltaTime);
			
			if(mFingerGo!=null)
			mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp (mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition , fingerPtn, mBackSpeed*Time .deltaTime);
			
			mHandGo.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp (mHandGo.transform.GetComponent<RectTransform>().anchoredPosition , handPtn, mBackSpeed*Time .deltaTime);
			
			
			
		}
		
		
	}
	#endregion
	
	public delegate void OnClick();
	
	public OnClick mOnClick;
	
	
	public void AddClick (OnClick cliOnClick)
	{
		mOnClick = cliOnClick;
		// Each call adds another listener, while mOnClick keeps only the latest callback.
		transform .GetComponent<Button>().onClick.AddListener (OnClickUI);
	}
	
	void OnDisable(){
		
	}
	
	
	void OnEnable(){
		
	}
	
	
	// Update is called once per frame
	void Update () {
		// Pressing R at any time resets the card through Restart.
		if(Input .GetKeyDown(KeyCode .R)){
			Restart();
		}
	}
	
	public void Restart()
	{
		// Re-enables dragging and jumps to the start layout. Because the card is already at the
		// start, FixedUpdate snaps everything there on its next step and clears mIsDragBack.
		mIsDragCard = true;
		//拿牌模式
		mIsDragBack = true;

		mIsCardBack = false;

		mIsBackStart = true;

		mCardGo.transform.GetComponent<RectTransform>().anchoredPosition = mDragStartPtn;

		mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition = mThumbStartTf.GetComponent<RectTransform>().anchoredPosition;

		if(mFingerGo!=null&&mFingerStartRtf!=null)
			mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition = mFingerStartRtf.anchoredPosition;

		mHandGo.transform.GetComponent<RectTransform>().anchoredPosition = mHandStartTf .GetComponent<RectTransform>().anchoredPosition;
		// Plays a sound on every reset, including the R key.
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.DominoPeepCard);
	}
	public void BackHide()
	{

		// Disables dragging and places every image in the back layout at once, with no return
		// animation.
		mIsDragCard = false;
		//拿牌模式
		mIsDragBack = false;
		
		mIsCardBack = true;
		
		mIsDragNow = false;
		
		mCardGo.transform.GetComponent<RectTransform>().localPosition = mDragBackPtn;
		
		mThumbGo.transform.GetComponent<RectTransform>().anchoredPosition = mThumbBackPtn;
		
		if(mFingerGo!=null)
		mFingerGo.transform.GetComponent<RectTransform>().anchoredPosition = mFingerBackPtn ;
		
		mHandGo.transform.GetComponent<RectTransform>().anchoredPosition = mHandBackPtn ;
		
	}
	
	void OnDestroy ()
	{

	}

	/// <summary>
	/// Repeats the OnEndDrag release logic for a pointer-up event.
	/// </summary>
	public void OnPointerUp (PointerEventData eventData)
	{
		if(eventData.pointerDrag.name != gameObject.name) return;

		if(mIsDragCard){
			
			mIsDragBack = true;

			moveOffset = Vector2.zero;
			
			if(Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition .y)==60f||Mathf.Abs(mCardGo.transform.GetComponent<RectTransform>().anchoredPosition .x)==65f){
				
				mIsCardBack = true;
				
				mIsBackStart = false;
				
			}
			
		}
		
		mIsDragNow = false;
		
	}
	
	public void OnClickUI ()
	{
		// Drops clicks that arrive while a drag is in progress, and otherwise calls the callback
		// stored by AddClick.
		if(mIsDragNow)return;

		mOnClick ();

	}

	public void Remove()
	{
		// Removes every listener on the Button, including ones not added by AddClick. mOnClick
		// itself is kept.
		transform .GetComponent<Button>().onClick.RemoveAllListeners();
	}
}
