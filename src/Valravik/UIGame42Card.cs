/*
 * Presents one two-half card in a Unity UI, where an integer value carries a pip count in its tens
 * digit and another in its ones digit. SetValue splits the value, fetches a sprite for each half
 * from UIGame42ResHelper and resizes the two front images. ApplyFace records the visible face
 * state and switches the card's child layers on or off. The remaining members wrap the card's
 * transform, reading it, setting it directly or animating it with DOTween and returning the
 * tweener. Child objects are found by sibling index and cached on first use, so the prefab's child
 * order is a hard requirement.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Valravik
{
    internal class UIGame42Card : MonoBehaviour
    {
        private Transform backFace;
        private Transform frontFace;
        /// <summary>
        /// Third child, drawn over the front when the Mask flag is set.
        /// </summary>
        private Transform maskFace;
        /// <summary>
        /// Optional fourth child; it stays null on cards with three or fewer children.
        /// </summary>
        private Transform lightMaskFace;
        private Image firstImage;
        private Image secondImage;
        /// <summary>
        /// Full value as passed to SetValue, kept even after the halves are swapped.
        /// </summary>
        private int number;
        private int firstPips;
        private int secondPips;
        /// <summary>
        /// Starts as Front, so IsFaceUp reads true before any face method has been called.
        /// </summary>
        private UIGame42Card.CardFace face = UIGame42Card.CardFace.Front;

        /// <summary>
        /// Front may be combined with Mask or LightMask. Hide, Back, Mask and LightMask are passed
        /// on their own.
        /// </summary>
        [System.Flags]
        private enum CardFace
        {
            Hide = 1,
            Back = 2,
            Front = 4,
            Mask = 8,
            LightMask = 16,
        }

        private Transform BackFace
        {
            get
            {
                // GetChild(0) requires at least one child, and the later getters need children up
                // to index 2. Order is back, front, mask, then the optional light mask.
                if (this.backFace == null)
                {
                    this.backFace = this.transform.GetChild(0);
                }
                return this.backFace;
            }
        }

        private Transform FrontFace
        {
            get
            {
                if (this.frontFace == null)
                {
                    this.frontFace = this.transform.GetChild(1);
                }
                return this.frontFace;
            }
        }

        private Transform MaskFace
        {
            get
            {
                if (this.maskFace == null)
                {
                    this.maskFace = this.transform.GetChild(2);
                }
                return this.maskFace;
            }
        }

        private Transform LightMaskFace
        {
            get
            {
                // The childCount guard lets three-child cards work: the getter then returns null
                // and ApplyFace skips the light mask.
                if (this.lightMaskFace == null && this.transform.childCount > 3)
                {
                    this.lightMaskFace = this.transform.GetChild(3);
                }
                return this.lightMaskFace;
            }
        }

        private Image FirstImage
        {
            get
            {
                if (this.firstImage == null)
                {
                    // The front face's first two children hold the images for the upper and lower
                    // halves.
                    this.firstImage = this.FrontFace.GetChild(0).GetComponent<Image>();
                }
                return this.firstImage;
            }
        }

        private Image SecondImage
        {
            get
            {
                if (this.secondImage == null)
                {
                    this.secondImage = this.FrontFace.GetChild(1).GetComponent<Image>();
                }
                return this.secondImage;
            }
        }

        internal int Value
        {
            get { return this.number; }
        }

        internal int Number
        {
            get { return this.number; }
        }

        internal int FirstPips
        {
            get { return this.firstPips; }
        }

        internal int TopPips
        {
            get { return this.firstPips; }
        }

        internal int SecondPips
        {
            get { return this.secondPips; }
        }

        internal int BottomPips
        {
            get { return this.secondPips; }
        }

        /// <summary>
        /// This is a strict equality test, so combined states such as Front|Mask report false even
        /// though the front layer is active.
        /// </summary>
        internal bool IsFaceUp
        {
            get { return this.face == UIGame42Card.CardFace.Front; }
        }

        internal bool IsFrontShown
        {
            get { return this.face == UIGame42Card.CardFace.Front; }
        }

        /// <summary>
        /// Compares only the ones and tens digits, so 44 and 144 are doubles and 34 is not.
        /// </summary>
        internal static bool IsDouble(int value)
        {
            int second = value % 10;
            int first = value / 10 % 10;
            return second == first;
        }

        internal static bool IsDoubleValue(int value)
        {
            int second = value % 10;
            int first = value / 10 % 10;
            return second == first;
        }

        /// <summary>
        /// Index 0 is the ones digit and index 1 is the tens digit, which is the reverse of the
        /// firstPips/secondPips order. For example, 36 gives [6, 3].
        /// </summary>
        internal static int[] SplitValue(int value)
        {
            int[] halves = new int[2];
            halves[0] = value % 10;
            halves[1] = value / 10 % 10;
            return halves;
        }

        internal static int[] GetHalves(int value)
        {
            int[] halves = new int[2];
            halves[0] = value % 10;
            halves[1] = value / 10 % 10;
            return halves;
        }

        internal void Init()
        {
        }

        internal void Refresh()
        {
        }

        /// <summary>
        /// The face field is written before any layer is touched, so IsFaceUp reflects the request
        /// even if a layer is missing. With Hide, no test matches and every layer is switched off.
        /// </summary>
        private void ApplyFace(UIGame42Card.CardFace newFace)
        {
            this.face = newFace;
            if (this.BackFace != null)
            {
                // Back uses equality rather than a flag test, so the back layer appears only when
                // Back is requested alone.
                this.BackFace.gameObject.SetActive(newFace == UIGame42Card.CardFace.Back);
            }
            if (this.FrontFace != null)
            {
                // The flag tests let one call show the front together with either mask, as
                // ShowFrontMasked and ShowFrontLightMasked do.
                this.FrontFace.gameObject.SetActive((newFace & UIGame42Card.CardFace.Front) == UIGame42Card.CardFace.Front);
            }
            if (this.MaskFace != null)
            {
                this.MaskFace.gameObject.SetActive((newFace & UIGame42Card.CardFace.Mask) == UIGame42Card.CardFace.Mask);
            }
            if (this.LightMaskFace != null)
            {
                this.LightMaskFace.gameObject.SetActive((newFace & UIGame42Card.CardFace.LightMask) == UIGame42Card.CardFace.LightMask);
            }
        }

        internal void ShowBack()
        {
            this.ApplyFace(UIGame42Card.CardFace.Back);
        }

        internal void SetBack()
        {
            this.ApplyFace(UIGame42Card.CardFace.Back);
        }

        internal void ShowFront()
        {
            this.ApplyFace(UIGame42Card.CardFace.Front);
        }

        internal void SetFront()
        {
            this.ApplyFace(UIGame42Card.CardFace.Front);
        }

        internal void ShowMask()
        {
            this.ApplyFace(UIGame42Card.CardFace.Mask);
        }

        internal void SetMask()
        {
            this.ApplyFace(UIGame42Card.CardFace.Mask);
        }

        internal void ShowFrontMasked()
        {
            this.ApplyFace(UIGame42Card.CardFace.Front | UIGame42Card.CardFace.Mask);
        }

        internal void SetFrontMasked()
        {
            this.ApplyFace(UIGame42Card.CardFace.Front | UIGame42Card.CardFace.Mask);
        }

        internal void ShowFrontLightMasked()
        {
            this.ApplyFace(UIGame42Card.CardFace.Front | UIGame42Card.CardFace.LightMask);
        }

        internal void SetFrontLightMasked()
        {
            this.ApplyFace(UIGame42Card.CardFace.Front | UIGame42Card.CardFace.LightMask);
        }

        internal void ShowLightMask()
        {
            this.ApplyFace(UIGame42Card.CardFace.LightMask);
        }

        internal void SetLightMask()
        {
            this.ApplyFace(UIGame42Card.CardFace.LightMask);
        }

        internal void ShowHidden()
        {
            this.ApplyFace(UIGame42Card.CardFace.Hide);
        }

        internal void SetHidden()
        {
            this.ApplyFace(UIGame42Card.CardFace.Hide);
        }

        /// <summary>
        /// Deactivates the whole card GameObject, which differs from ShowHidden, where the object
        /// stays active and only the face layers are turned off.
        /// </summary>
        internal void Hide()
        {
            this.gameObject.SetActive(false);
        }

        internal void Deactivate()
        {
            this.gameObject.SetActive(false);
        }

        internal void Show()
        {
            this.gameObject.SetActive(true);
        }

        internal void Activate()
        {
            this.gameObject.SetActive(true);
        }

        /// <summary>
        /// activeSelf reports this object's own flag and ignores whether a parent is inactive.
        /// </summary>
        internal bool IsShown()
        {
            return this.gameObject.activeSelf;
        }

        internal bool IsActive()
        {
            return this.gameObject.activeSelf;
        }

        /// <summary>
        /// For 36, firstPips becomes 3 and secondPips becomes 6, while number keeps 36. Values of
        /// 100 and above keep their full number, but only the two lowest digits affect the pips.
        /// </summary>
        internal void SetValue(int value)
        {
            this.secondPips = value % 10;
            this.firstPips = value / 10 % 10;
            this.number = value;
            if (this.FirstImage != null)
            {
                // A null sprite disables the image, so a half with no art is left blank instead of
                // showing an empty Image.
                this.FirstImage.sprite = UIGame42ResHelper.Instance.GetPointByValue(this.firstPips);
                this.FirstImage.enabled = (this.FirstImage.sprite != null);
                // SetNativeSize resizes each image to its new sprite, because the pip sprites may
                // differ in size.
                this.FirstImage.SetNativeSize();
            }
            if (this.SecondImage != null)
            {
                this.SecondImage.sprite = UIGame42ResHelper.Instance.GetPointByValue(this.secondPips);
                this.SecondImage.enabled = (this.SecondImage.sprite != null);
                this.SecondImage.SetNativeSize();
            }
            // Renaming the GameObject to the value makes cards identifiable in the scene
            // hierarchy.
            this.gameObject.name = value.ToString();
        }

        /// <summary>
        /// Runs the same steps as SetValue but reads each lazy image property once into a local.
        /// </summary>
        internal void SetCardValue(int value)
        {
            this.secondPips = value % 10;
            this.firstPips = value / 10 % 10;
            this.number = value;
            Image first = this.FirstImage;
            if (first != null)
            {
                first.sprite = UIGame42ResHelper.Instance.GetPointByValue(this.firstPips);
                first.enabled = first.sprite != null;
                first.SetNativeSize();
            }
            Image second = this.SecondImage;
            if (second != null)
            {
                second.sprite = UIGame42ResHelper.Instance.GetPointByValue(this.secondPips);
                second.enabled = second.sprite != null;
                second.SetNativeSize();
            }
            this.gameObject.name = value.ToString();
        }

        /// <summary>
        /// Swaps the pip counts and the two sprites but leaves number unchanged. A card set to 36
        /// then has firstPips 6 and secondPips 3 while Value still returns 36. Sizes are not
        /// recomputed, so each image keeps the size it had before the swap.
        /// </summary>
        internal void SwapHalves()
        {
            int first = this.firstPips;
            this.firstPips = this.secondPips;
            this.secondPips = first;
            // The sprites are exchanged only when both images exist. Otherwise the pip fields swap
            // while the graphics stay as they were.
            if (this.FirstImage != null && this.SecondImage != null)
            {
                Sprite sprite = this.FirstImage.sprite;
                this.FirstImage.sprite = this.SecondImage.sprite;
                this.FirstImage.enabled = (this.FirstImage.sprite != null);
                this.SecondImage.sprite = sprite;
                this.SecondImage.enabled = (this.SecondImage.sprite != null);
            }
        }

        internal void SwapPips()
        {
            int previousFirst = this.firstPips;
            this.firstPips = this.secondPips;
            this.secondPips = previousFirst;
            Image first = this.FirstImage;
            Image second = this.SecondImage;
            if (first != null && second != null)
            {
                Sprite previousSprite = first.sprite;
                first.sprite = second.sprite;
                first.enabled = first.sprite != null;
                second.sprite = previousSprite;
                second.enabled = second.sprite != null;
            }
        }

        /// <summary>
        /// The as-cast yields null on a plain Transform, so the anchored members need the card to
        /// have a RectTransform.
        /// </summary>
        internal void SetAnchoredPosition(Vector2 position)
        {
            (this.transform as RectTransform).anchoredPosition = position;
        }

        internal void SetAnchorPos(Vector2 position)
        {
            (this.transform as RectTransform).anchoredPosition = position;
        }

        internal Vector2 GetAnchoredPosition()
        {
            return (this.transform as RectTransform).anchoredPosition;
        }

        internal Vector2 GetAnchorPos()
        {
            return (this.transform as RectTransform).anchoredPosition;
        }

        /// <summary>
        /// Uses linear easing over 0.2 seconds by default. The returned Tweener lets callers chain
        /// callbacks or kill the move.
        /// </summary>
        internal Tweener TweenAnchoredPosition(Vector2 position, float duration = 0.2f)
        {
            return (this.transform as RectTransform).DOAnchorPos(position, duration).SetEase(Ease.Linear);
        }

        internal Tweener TweenAnchorPos(Vector2 position, float duration = 0.2f)
        {
            return (this.transform as RectTransform).DOAnchorPos(position, duration).SetEase(Ease.Linear);
        }

        internal void SetPosition(Vector3 position)
        {
            this.transform.position = position;
        }

        internal void SetWorldPosition(Vector3 position)
        {
            this.transform.position = position;
        }

        /// <summary>
        /// Converting the Vector3 to Vector2 drops the world z coordinate.
        /// </summary>
        internal Vector2 GetPosition()
        {
            return this.transform.position;
        }

        internal Vector2 GetWorldPosition()
        {
            return this.transform.position;
        }

        /// <summary>
        /// Moves in world space with OutQuart easing, unlike the anchored tween, which is linear.
        /// </summary>
        internal Tweener TweenPosition(Vector3 position, float duration = 0.2f)
        {
            return this.transform.DOMove(position, duration).SetEase(Ease.OutQuart);
        }

        internal Tweener TweenWorldPosition(Vector3 position, float duration = 0.2f)
        {
            return this.transform.DOMove(position, duration).SetEase(Ease.OutQuart);
        }

        /// <summary>
        /// Unity returns localEulerAngles normalised to 0–360, so an angle set as -90 reads back as
        /// 270.
        /// </summary>
        internal Vector3 GetRotation()
        {
            return this.transform.localEulerAngles;
        }

        internal Vector3 GetLocalRotation()
        {
            return this.transform.localEulerAngles;
        }

        internal void SetRotation(Vector3 angles)
        {
            this.transform.localEulerAngles = angles;
        }

        internal void SetLocalRotation(Vector3 angles)
        {
            this.transform.localEulerAngles = angles;
        }

        /// <summary>
        /// In DOTween's RotateMode.Fast, the tween takes the shortest path, so a target more than
        /// 180 degrees away turns the other way and full spins are not kept.
        /// </summary>
        internal Tweener TweenRotation(Vector3 angles, float duration = 0.2f)
        {
            return this.transform.DOLocalRotate(angles, duration, RotateMode.Fast).SetEase(Ease.OutQuart);
        }

        internal Tweener TweenLocalRotation(Vector3 angles, float duration = 0.2f)
        {
            return this.transform.DOLocalRotate(angles, duration, RotateMode.Fast).SetEase(Ease.OutQuart);
        }

        internal Vector3 GetScale()
        {
            return this.transform.localScale;
        }

        internal Vector3 GetLocalScale()
        {
            return this.transform.localScale;
        }

        internal void SetScale(Vector3 scale)
        {
            this.transform.localScale = scale;
        }

        internal void SetLocalScale(Vector3 scale)
        {
            this.transform.localScale = scale;
        }

        /// <summary>
        /// DOScale animates localScale, matching what GetScale and SetScale read and write.
        /// </summary>
        internal Tweener TweenScale(Vector3 scale, float duration = 0.2f)
        {
            return this.transform.DOScale(scale, duration).SetEase(Ease.OutQuart);
        }

        internal Tweener TweenLocalScale(Vector3 scale, float duration = 0.2f)
        {
            return this.transform.DOScale(scale, duration).SetEase(Ease.OutQuart);
        }

        /// <summary>
        /// sizeDelta matches the rect's actual size only when its anchors meet at one point. For
        /// example, (120, 240) gives (60, 120).
        /// </summary>
        internal Vector2 GetHalfSize()
        {
            return (this.transform as RectTransform).sizeDelta / 2f;
        }

        internal Vector2 GetExtents()
        {
            return (this.transform as RectTransform).sizeDelta / 2f;
        }
    }
}
