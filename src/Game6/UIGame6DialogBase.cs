/*
 * Base for Game6 dialogs that keeps a child named "Root" turned to the screen orientation: 0
 * degrees for HorizontalScreen, 90 otherwise. Start snaps the rotation at once and subscribes to
 * UIGame6PositionChange.onWhirlEvent, so later orientation changes animate through DOTween. Only
 * one rotate tween is held at a time.
 */
using UnityEngine;
using DG.Tweening;

namespace Game6
{
	public class UIGame6DialogBase : MonoBehaviour
	{
		DG.Tweening.Tween mRotateTweenBase = null;

		protected void Start()
		{	
			WhirlRoot(false);
			UIGame6PositionChange.GetInstance().onWhirlEvent += OnWhirlRoot;
		}

		protected void OnDestroy()
		{
			StopTween();
		}

		void StopTween()
		{
			if(mRotateTweenBase != null)
			{
				// Kill(true) completes the tween first, so Root lands on its target angle instead
				// of stopping mid-turn.
				mRotateTweenBase.Kill(true);
				mRotateTweenBase = null;
			}
		}

		protected void WhirlRoot(bool needAim)
		{
			// Killing any running tween first keeps two rotations from driving the same transform.
			StopTween();
			// Unity's overloaded equality makes a destroyed component compare equal to null, so a
			// destroyed dialog skips the lookup.
			if(this != null)
			{
				GameObject mObject = transform.Find("Root").gameObject;
				float angle = UIGame6PositionChange.GetInstance().CurPositionType == UIGame6PositionChange.enPositionType.HorizontalScreen ? 0 : 90;
				if(!needAim)
				{
					mObject.GetComponent<RectTransform>().localRotation = UnityEngine.Quaternion.Euler(0f,0f,angle);
				}
				else
				{
					mRotateTweenBase = mObject.transform.DOLocalRotate(new Vector3(0f,0f,angle),UIGame6PositionChange.GetInstance().DotweenTime);
				}
			}
		}

		void OnWhirlRoot()
		{
			WhirlRoot(true);
		}

		void StopTween2()
		{
			if(mRotateTweenBase != null)
			{
				mRotateTweenBase.Kill(true);
				mRotateTweenBase = null;
			}
		}

		protected void StopTweenBase()
		{
			StopTween();
		}

		protected void WhirlRoot2(bool _whirlTransform)
		{
			StopTween();
			if(this != null)
			{
				GameObject mObject = transform.Find("Root").gameObject;
				float angle = UIGame6PositionChange.GetInstance().CurPositionType == UIGame6PositionChange.enPositionType.HorizontalScreen ? 0 : 90;
				if(!_whirlTransform)
				{
					mObject.GetComponent<RectTransform>().localRotation = UnityEngine.Quaternion.Euler(0f,0f,angle);
				}
				else
				{
					mRotateTweenBase = mObject.transform.DOLocalRotate(new Vector3(0f,0f,angle),UIGame6PositionChange.GetInstance().DotweenTime);
				}
			}
		}

		void OnWhirlRoot2()
		{
			WhirlRoot(true);
		}

		protected void WhirlRoot3()
		{
			WhirlRoot(false);
			UIGame6PositionChange.GetInstance().onWhirlEvent += OnWhirlRoot;
		}
	}
}
