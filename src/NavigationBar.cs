/*
 * Builds and drives a horizontally scrolling bar of page preview buttons, one per NavBarElemInfo
 * entry, and shows the menu contents of whichever page gets selected. Initialize instantiates
 * PagePreviewPrefab for each entry and lays the previews out around page 0, alternating right and
 * left. With more than three pages and eppurSiMuove true, LateUpdate moves the outermost preview
 * to the other end whenever it passes a portal, so the strip wraps without end. Presses, drag
 * releases and MoveToPage all select a page and then run OnFinished or ShowContents, which move
 * the highlight and hand the page's hashed configurator and content ids to UIController.Menu.
 * AddNavBarInfo and the int overload of SetInitialPageToShow belong before Initialize.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controlla il navigation bar in continuo scrolling.
/// Il navigation bar, solitamente, viene posizionato in basso nel Header.prefab.
/// </summary>
public class NavigationBar : MonoBehaviour
{
    /// <summary>
    /// Serialized description of one page: the sprite for its preview, its label key and the ids
    /// ShowContents turns into contents. key is matched by SetInitialPageToShow(string) and
    /// contentId by GetPageIndexFromPageContent; GetPage matches the hash of the preview's copy of
    /// it. When pushUndo is set, ShowContents opens the contents with an undo step and keeps the
    /// previous page index selected.
    /// </summary>
    [System.Serializable]
    public class NavBarElemInfo
    {
        public string spriteName;
        public string atlasName;
        public string labelTitleKey;
        public string contentId;
        public string key; // Not localized: To move to specific page to other script
        public string menuConfiguratorId; // configurator
        public bool pushUndo = false;   // if true the contents are shown pushing an undo step
        public NextNavBarInfo nextNavInfo;

        ~NavBarElemInfo()
        {
            spriteName = null;
            atlasName = null;
            labelTitleKey = null;
            contentId = null;
            key = null;
            menuConfiguratorId = null;
            nextNavInfo = null;
        }
    }

    /// <summary>
    /// Names another nav bar content, whose id is hashed to find it through UIController.Menu, and
    /// the page index that ShowContents presets on it before showing this page's contents.
    /// </summary>
    [System.Serializable]
    public class NextNavBarInfo
    {
        public string navBarIdInfo;
        public int navBarInitialPageInfo;
    }

    public List<NavBarElemInfo> navBarElemsInfo;

    public GameObject PagePreviewPrefab;
    public GameObject PageSelectorPrefab;
    public GameObject mPortalLeft;
    public GameObject mPortalRight;
    [SerializeField]
    private UIScrollView dragPanel;
    [SerializeField]
    private BoxCollider mPageSelectorColl;
    [SerializeField]
	private GameObject mScrollview;


    public float mScrollAnimationDuration = 0.1f;
    

    public float iconPadding = 100.0f;
    /// <summary>
    /// Distance in the scroll view's local units that it must move away from mCurrentPosScrollview
    /// before hasDragBegun reports a drag.
    /// </summary>
    private readonly float mDragThreshold = 0.5f;

    [SerializeField]
    private UICenterOnChild centeredChild;

    private int mNumButtons;
    private float mDistanceBetweenPages;
    /// <summary>
    /// One preview per entry, indexed like navBarElemsInfo. Each preview's tag holds that same
    /// index, which is how presses and releases map back to a page.
    /// </summary>
    private PagePreview[] mNavBarElements;
    private PagePreview[] mNavBarElementsDuplicated;
    private PagePreview currentPagePreview;
    private Vector3[] mNavBarElementsPositions;
    /// <summary>
    /// Layout slots computed in Initialize. Slot 0 is at x 0, then come d, -d, 2d, -2d and so on,
    /// where d is the sprite width plus iconPadding.
    /// </summary>
    private Vector3[] mNavBarElementsCircPoitions;
    public bool isAnimating = false;
    private bool isAnimationEnabled = true;
    /// <summary>
    /// Index of the selected page. mPreviousPage is the page whose highlight OnFinished removes
    /// when the selection changes.
    /// </summary>
    private int mSelectedPage = 0;
    private int mPreviousPage = 0;
    /// <summary>
    /// Scroll view position recorded after each settle. hasDragBegun measures drag distance from
    /// here.
    /// </summary>
    private Vector3 mCurrentPosScrollview;
    private Vector3 mEndPosScrollview;
    private bool mIsDrag = false;
    private bool mIsCircular;
    /// <summary>
    /// Indices of the rightmost (Dx) and leftmost (Sx) previews. The portal checks test these two,
    /// and the teleports rotate them.
    /// </summary>
    private int mIndexLastElementDx;
    private int mIndexLastElementSx;
    /// <summary>
    /// Far-off local position (10000, 10000) where the duplicate previews are parked.
    /// </summary>
    private Vector3 mDuplicatedPageZone;
    /// <summary>
    /// Hashed ids that ShowContents rebuilds on each page change; created in Initialize.
    /// </summary>
    private List<int> currentConfigurator = null;

    public pageChangedDelegate mPageChanged = null;

    private bool isInitialized = false;
    /// <summary>
    /// Set by Lock. While true, presses and drag releases are ignored.
    /// </summary>
    private bool isLock = false;

    public bool eppurSiMuove = true;
    public string menuConfiguratorId; // general menuconfigurator

    /// <summary>
    /// Initializes the scroll. This is absolutely needed to have scroll properly working.
    /// SEMPRE IN START -> dopo gli Awake.
    /// </summary>
    public void Initialize()
    {
        // Double initialization case.
        if (!isInitialized)
        {
            // Switched back on at the end only when there is at least one entry. With no entries
            // the component stays disabled, so LateUpdate never runs.
            enabled = false;

            // It initializes the controller.
            // This is needed to have the scroll to work properly.
            mNumButtons = navBarElemsInfo.Count;

            // With an empty navBarElemsInfo nothing is built and isInitialized stays false, so
            // ResetNavigationBar and ShowContents do nothing.
            if (mNumButtons > 0)
            {
                mPageSelectorColl.enabled = false;

                bool needDupicated = false;
                // CASE: 4 < n < 9.
                if (mNumButtons < 9 && mNumButtons > 4)
                {
                    // For five to eight pages a second set of previews is created and parked at
                    // mDuplicatedPageZone. They get the same sprites and the OnRelease callback,
                    // but a plain "Page i" label.
                    mNavBarElementsDuplicated = new PagePreview[mNumButtons];
                    mDuplicatedPageZone = new Vector3(10000.0f, 10000.0f, 0);
                    for (int i = 0; i < mNumButtons; i++)
                    {
                        GameObject navButton = Instantiate(PagePreviewPrefab) as GameObject;
                        mNavBarElementsDuplicated[i] = navButton.GetComponent<PagePreview>();
                        mNavBarElementsDuplicated[i].transform.parent = mScrollview.transform;
                        mNavBarElementsDuplicated[i].name = "Duplicated Page " + i;
                        mNavBarElementsDuplicated[i].onTouchRelease = OnRelease;

                        UILabel label = mNavBarElementsDuplicated[i].transform.Find("Label").gameObject.GetComponent<UILabel>();
                        label.text = "Page " + i;

                        mNavBarElementsDuplicated[i].SetSpritePreview(navBarElemsInfo[i].atlasName, navBarElemsInfo[i].spriteName);
                        mNavBarElementsDuplicated[i].transform.localScale = Vector3.one;
                        mNavBarElementsDuplicated[i].transform.localPosition = mDuplicatedPageZone;
                    }
                    needDupicated = true;
                }


                // ONLY in the circular case.

                // CASE: n > 3 pages.
                if (mNumButtons > 3 && eppurSiMuove)
                {
                    // Wrapping needs at least four pages. The rightmost index is mNumButtons / 2
                    // and the leftmost is the next one; for 5 pages these are page 2 and page 3,
                    // matching the layout built below.
                    mIsCircular = true;
                    mIndexLastElementDx = mNumButtons / 2;
                    mIndexLastElementSx = mNumButtons / 2 + 1;
                }

                mNavBarElements = new PagePreview[mNumButtons];

                // The first preview is created outside the loop because its sprite width sets the
                // spacing between pages.
                GameObject navButton1 = Instantiate(PagePreviewPrefab) as GameObject;
                mNavBarElements[0] = navButton1.GetComponent<PagePreview>();
                float mSpriteWidth = mNavBarElements[0].GetSpriteW();
                mDistanceBetweenPages = mSpriteWidth + iconPadding;

                float x = 0;
                float y = 0;
                Vector3 position = new Vector3(x, y, 0);
                mNavBarElementsCircPoitions = new Vector3[mNumButtons];


                int maxNumbTeleport = 0;
                for (int i = 0; i < mNumButtons; i++)
                {
                    int signX = 1;
                    if (i > 0)
                    {
                        GameObject navButton = Instantiate(PagePreviewPrefab) as GameObject;
                        mNavBarElements[i] = navButton.GetComponent<PagePreview>();

                        // Each odd i steps one spacing further out and stays on the right, and the
                        // following even i reuses that distance on the left. For five pages with
                        // spacing d the slots are 0, d, -d, 2d, -2d.
                        if (i % 2 == 1)
                        {
                            signX = 1;
                            position.x += iconPadding + mSpriteWidth;
                        }
                        else
                        {
                            signX = -1;
                        }
                    }

                    mNavBarElements[i].transform.parent = mScrollview.transform;
                    mNavBarElements[i].transform.localScale = Vector3.one;

                    if (needDupicated)
                    {
                        if (i == mIndexLastElementDx)
                        {
                            maxNumbTeleport = mIndexLastElementDx;
                        }
                        else if (i == mIndexLastElementSx)
                        {
                            maxNumbTeleport = mIndexLastElementSx - 2;
                        }
                    }

                    // tag stores the page index; PagePreviewPressed and OnReleaseAction rely on it
                    // matching the array index.
                    mNavBarElements[i].tag = i;
                    mNavBarElements[i].name = "Page " + i;
                    mNavBarElements[i].onTouchRelease = OnRelease;
                    mNavBarElements[i].SetSpritePreview(navBarElemsInfo[i].atlasName, navBarElemsInfo[i].spriteName);
                    mNavBarElements[i].setLabelText(navBarElemsInfo[i].labelTitleKey);
                    mNavBarElements[i].transform.localPosition = position;

                    UIButtonMessage btnMsg = mNavBarElements[i].GetComponent<UIButtonMessage>();
                    btnMsg.target = this.gameObject;

                    mNavBarElementsCircPoitions[i] = position;
                    mNavBarElementsCircPoitions[i].x *= signX;
                    mNavBarElements[i].menuContentID = navBarElemsInfo[i].contentId;
                    ++maxNumbTeleport;
                }

                // Places pages by index from the centre outward: page 0 in slot 0, low indices to
                // the right and the highest indices to the left. Neighbours in the strip are then
                // consecutive indices, wrapping at the ends.
                mNavBarElements[0].transform.localPosition = mNavBarElementsCircPoitions[0];

                int maxTransalIterator = mNumButtons / 2 + 1;
                // With an even count the middle index alone takes the outermost right slot. For 4
                // pages, page 2 goes to 2d and the loop puts page 1 at d and page 3 at -d, so from
                // left to right the strip reads 3, 0, 1, 2.
                if (mNumButtons % 2 == 0)
                {
                    mNavBarElements[mNumButtons / 2].transform.localPosition = mNavBarElementsCircPoitions[mNumButtons - 1];
                    --maxTransalIterator;
                }

                // For 5 pages, i = 1 puts page 1 at d and page 4 at -d, and i = 2 puts page 2 at
                // 2d and page 3 at -2d. From left to right this gives 3, 4, 0, 1, 2.
                for (int i = 1, j = 1; i < maxTransalIterator; ++i, j += 2)
                {
                    mNavBarElements[i].transform.localPosition = mNavBarElementsCircPoitions[j];
                    mNavBarElements[mNumButtons - i].transform.localPosition = mNavBarElementsCircPoitions[j + 1];
                }

                // Both positions start at the current scroll view position, so no drag is seen
                // before the first movement.
                mCurrentPosScrollview = mEndPosScrollview = mScrollview.transform.localPosition;

                // The right portal sits one sprite width beyond the rightmost preview, and the
                // left one mirrors it about x 0. A preview that crosses either is moved to the
                // opposite end.
                if (mNumButtons > 3)
                {
                    mPortalRight.transform.localPosition = new Vector3(mNavBarElements[mIndexLastElementDx].transform.localPosition.x + mSpriteWidth, mPortalRight.transform.localPosition.y, mPortalRight.transform.localPosition.z);
                    mPortalLeft.transform.localPosition = new Vector3(-mPortalRight.transform.localPosition.x, mPortalLeft.transform.localPosition.y, mPortalLeft.transform.localPosition.z);
                }

                mNavBarElementsPositions = new Vector3[mNumButtons];
                for (int i = 0; i < mNumButtons; ++i)
                {
                    mNavBarElementsPositions[i] = mNavBarElements[i].transform.localPosition;
                }

                currentPagePreview = mNavBarElements[0];
                isInitialized = true;
                currentConfigurator = new List<int>();

                // Applies mSelectedPage, which SetInitialPageToShow(int) may already have set, and
                // jumps the scroll view to that page.
                ResetNavigationBar();
                enabled = true;
                // Dragging is possible only when eppurSiMuove is true.
                dragPanel.enabled = this.eppurSiMuove;
            }
        }
    }

    /// <summary>
    /// Starts this instance
    /// </summary>
    private void Start()
    {
        // Initialize sets enabled back to true once it builds the pages. When eppurSiMuove is
        // false, the order of this call and Initialize therefore decides whether LateUpdate runs.
        enabled = this.eppurSiMuove;
    }

    /// <summary>
    /// Sets the initial page to show.
    /// </summary>
    /// <param name="nPage">N page.</param>
    public void SetInitialPageToShow(int nPage)
    {
        // Only stores the index. It takes effect at the next ResetNavigationBar, which Initialize
        // calls, so calling this first picks the starting page. The index must be within the page
        // count.
        mSelectedPage = nPage;
    }


    /// <summary>
    /// Sets the initial page to show.
    /// </summary>
    /// <param name="pageName">Page key.</param>
    public void SetInitialPageToShow(string pageName)
    {
        // Matches the non-localized key. This overload also highlights the preview at once, so
        // Initialize must already have run. Other highlights are left as they are, and an unknown
        // key changes nothing.
        for (int i = 0; i < navBarElemsInfo.Count; i++)
        {
            if (navBarElemsInfo[i].key == pageName)
            {
                mSelectedPage = i;
                mNavBarElements[i].HighlightPagePreview();
                break;
            }
        }

    }

    /// <summary>
    /// Sets the initial page to show.
    /// </summary>
    /// <param name="contentid">Content id.</param>
    public void SetInitialPageToShowWithContentId(string contentid)
    {
        // Same as the key overload but matches contentId; an unmatched id changes nothing.
        for (int i = 0; i < navBarElemsInfo.Count; i++)
        {
            if (navBarElemsInfo[i].contentId == contentid)
            {
                mSelectedPage = i;
                mNavBarElements[i].HighlightPagePreview();
                break;
            }
        }

    }

    /// <summary>
    /// Sets the current page to show according to its position in the containter
    /// </summary>
    public void ResetNavigationBar()
    {
        ResetNavigationBar(mSelectedPage);
    }

    /// <summary>
    /// Moves the scroll view and redraw contents according to the specified page.
    /// </summary>
    /// <param name="page">Page.</param>
    public void ResetNavigationBar(int page)
    {
        // Does nothing before Initialize. page must be a valid index.
        if (isInitialized)
        {
            RemoveHighLightFromAllPagePreview();

            if (currentPagePreview != null)
            {
                currentPagePreview.HideNotification();
            }
            currentPagePreview = mNavBarElements[page];


            mSelectedPage = page;
            mNavBarElements[page].HighlightPagePreview();

            if (eppurSiMuove)
            {
                    // Shifts the scroll view by the negated x of the page's preview so that
                    // preview lands at the centre. Strength 10000 makes SpringPanel settle almost
                    // at once. Its onFinished then runs OnFinished, which shows contents only if
                    // the page differs from mPreviousPage.
                    mEndPosScrollview = new Vector3(-mNavBarElements[mSelectedPage].transform.localPosition.x, mCurrentPosScrollview.y, mCurrentPosScrollview.z);
                    SpringPanel.Begin(mScrollview, mEndPosScrollview, 10000f).onFinished = OnFinished;
            }
        }
    }

    private void RemoveHighLightFromAllPagePreview()
    {
        for (int i = 0; i < mNavBarElements.Length; i++)
        {
            mNavBarElements[i].RemoveHighLightPagePreview();
        }
    }

    /// <summary>
    /// Called every frame after Update
    /// </summary>
    private void LateUpdate()
    {
		// At most one teleport happens per frame, and the frame ends there, so a long fast drag is
		// absorbed over several frames. The checks compare world x, while the teleports set local
		// positions.
		if (mIsCircular) {
			if (checkCollisionWithPortalLeft()) {
				performTeleportOnLeft();
				return;
			} else if (checkCollisionWithPortalRight()) {
				performTeleportOnRight ();
				return;
			}
		}
        // A move beyond mDragThreshold marks a drag. Any frame in which isAnimating is set while
        // animations are enabled ends with it cleared.
        if (mNumButtons > 0 ) {
			if (hasDragBegun ()) {
				dragBegin ();
			}
            if (isAnimating && isAnimationEnabled) {
				animationScrollEnd ();
			}
		}
    }

    /// <summary>
    /// sender must carry a PagePreview whose tag is its page index. Nothing happens while locked or
    /// while UIController.Menu reports input as disabled. Choosing a different page first disables
    /// the menu's UI colliders.
    /// </summary>
    public void PagePreviewPressed(GameObject sender)
    {
        var prevPage = sender.GetComponent<PagePreview>();
        if (!isLock && UIController.Menu.IsInputEnable)
        {
            if (mSelectedPage != prevPage.tag)
            {
                UIController.Menu.DisableUIColliders();
            }

            GameFXManager.Instance.Play("navBarClick");
            if (eppurSiMuove)
            {
                PagePreviewPressedWithScroll(prevPage);
            }
            else
            {
                PagePreviewPressedWithoutScroll(prevPage);
            }
        }
    }

    private void PagePreviewPressedWithScroll(PagePreview page)
    {
        // Ignored while a drag or scroll animation is under way. OnFinished runs right after the
        // spring starts, not when it stops, so contents and highlight change at press time while
        // the strip is still scrolling.
        if (!mIsDrag && !isAnimating)
        {
            mIsDrag = true;
            currentPagePreview = page;
            mSelectedPage = currentPagePreview.tag;
            animationScrollBegin();
            OnFinished();
        }
    }

    private void PagePreviewPressedWithoutScroll(PagePreview page)
    {
        // In non-scrolling mode, pressing the selected page again does nothing. Otherwise the
        // highlight moves and contents are shown without any scroll.
        if (mSelectedPage != page.tag)
        {
            mPreviousPage = mSelectedPage;
            currentPagePreview = mNavBarElements[mSelectedPage];
            currentPagePreview.RemoveHighLightPagePreview();

            currentPagePreview = page;
            mSelectedPage = currentPagePreview.tag;
            currentPagePreview.HighlightPagePreview();

            ShowContents();
        }
    }

    public PagePreview[] GetPages() {
        return mNavBarElements;
    }

    /// <summary>
    /// key is the GetHashCode of a page's menuContentID, the same hashing ShowContents applies to
    /// content ids. Returns null when no page matches.
    /// </summary>
    public PagePreview GetPage(int key)
    {
        for (int i = 0; i < navBarElemsInfo.Count; i++)
        {
            if (mNavBarElements[i].menuContentID.GetHashCode() == key)
                return mNavBarElements[i];
        }

        return null;
    }

    /// <summary>
    /// Collider toggles for every preview. animationScrollBegin turns them off, and OnFinished
    /// turns them back on.
    /// </summary>
    private void disableNavBarElements() {
        foreach (PagePreview element in mNavBarElements) {
            element.collider.enabled = false;
        }
    }


    private void enableNavBarElements() {
        foreach (PagePreview element in mNavBarElements) {
            element.collider.enabled = true;
        }
    }


    /// <summary>
    /// Disables every preview's collider so presses are ignored until OnFinished re-enables them.
    /// Strength 10 gives a visible spring, unlike the near-instant jump in ResetNavigationBar. When
    /// animations are disabled, nothing moves.
    /// </summary>
    private void animationScrollBegin()
    {
        if (isAnimationEnabled)
        {
            disableNavBarElements();
            isAnimating = true;
            mCurrentPosScrollview = mScrollview.transform.localPosition;
            mEndPosScrollview = new Vector3(-mNavBarElements[mSelectedPage].transform.localPosition.x, mCurrentPosScrollview.y, mCurrentPosScrollview.z);
            SpringPanel.Begin(mScrollview, mEndPosScrollview, 10f);
        }
    }

    private void animationScrollEnd()
    {
        isAnimating = false;
    }

    /// <summary>
    /// Assigned as each preview's onTouchRelease. Acts only in scrolling mode, only once
    /// hasDragBegun or a press has set mIsDrag, and only when not locked.
    /// </summary>
    public void OnRelease()
    {
        if (eppurSiMuove)
        {
            if (mIsDrag && !isLock)
            {
                OnReleaseAction();
            }
        }
    }

    /// <summary>
    /// The drag is latched in mIsDrag, so this returns true once per drag until OnFinished clears
    /// it.
    /// </summary>
    private bool hasDragBegun() {
        
		if (!mIsDrag && Vector3.Distance(mScrollview.transform.localPosition, mCurrentPosScrollview) > mDragThreshold) {
			mIsDrag = true;
			return true;
		}
		return false;
	}

    private void dragBegin()
    {
		isAnimating = true;
    }

    private void UpdateUIPagePreview() {
		for (int i = 0; i < mNavBarElements.Length; ++i) {
			PagePreview elem = mNavBarElements[i];

			elem.SetSpritePreview( navBarElemsInfo[i].spriteName);
		}
	}

    private void OnReleaseAction()
    {
        // Takes the preview that UICenterOnChild reports as centred, so a drag selects whichever
        // page ends nearest the centre.
        currentPagePreview = centeredChild.centeredObject.GetComponent<PagePreview>();
        mSelectedPage = currentPagePreview.tag;
        OnFinished();
    }

    /// <summary>
    /// Common end of the scrolling selection paths. Recording the scroll position resets the drag
    /// baseline. Contents are shown only when the page index changed, and the new preview is
    /// highlighted before the old one is cleared. Colliders are re-enabled and isAnimating is
    /// cleared either way.
    /// </summary>
    private void OnFinished()
    {
        mIsDrag = false;
        mCurrentPosScrollview = mScrollview.transform.localPosition;

        if (mSelectedPage != mPreviousPage)
        {
            ShowContents();
            currentPagePreview.HideNotification();
            currentPagePreview.HighlightPagePreview();

            mNavBarElements[mPreviousPage].RemoveHighLightPagePreview();
            // After a pushUndo page, ShowContents has already reset mSelectedPage to
            // mPreviousPage. The previous index therefore stays selected while the pushed page's
            // preview carries the highlight.
            mPreviousPage = mSelectedPage;
        }

		enableNavBarElements();
        isAnimating = false;
    }

    /// <summary>
    /// Re-allows scroll animation and resets both indices to page 0, without moving the strip or
    /// changing highlights.
    /// </summary>
    public void enableNavigationBar()
    {
        isAnimationEnabled = true;
        mSelectedPage = mPreviousPage = 0;
    }

    public void disableNavigationBar()
    {
        // Only while the bar is active. Stops animation, snaps the scroll view to the origin,
        // zeroes the panel's horizontal clip offset and sets the SpringPanel target to zero so a
        // running spring does not pull the view back. The baseline is reset so the snap is not
        // taken as a drag.
        if (gameObject.activeInHierarchy)
        {
            isAnimationEnabled = isAnimating = false;
            mScrollview.transform.localPosition = Vector3.zero;
            UIPanel panel = mScrollview.GetComponent<UIPanel>();
            Vector2 cOffSet = panel.clipOffset;
            panel.clipOffset = new Vector2(0, cOffSet.y);
            mScrollview.GetComponent<SpringPanel>().target = Vector3.zero;

            mCurrentPosScrollview = mScrollview.transform.localPosition;
        }
    }


    private bool checkCollisionWithPortalLeft() {
        // True when the leftmost preview has passed left of the left portal, compared in world x.
        if (mNavBarElements[mIndexLastElementSx].collider.transform.position.x < mPortalLeft.transform.position.x) {
            return true;
        }
        return false;
    }


    private bool checkCollisionWithPortalRight() {
        if (mNavBarElements[mIndexLastElementDx].collider.transform.position.x > mPortalRight.transform.position.x) {
            return true;
        }
        return false;
    }

    private void performTeleportOnLeft() {
        // Moves the leftmost preview one spacing to the right of the rightmost. For 5 pages with
        // Dx 2 and Sx 3, page 3 goes after page 2, then Dx becomes 3 and Sx becomes 4.
        mNavBarElements[mIndexLastElementSx].transform.localPosition = new Vector3(mNavBarElements[mIndexLastElementDx].transform.localPosition.x + mDistanceBetweenPages, mNavBarElements[mIndexLastElementSx].transform.localPosition.y, mNavBarElements[mIndexLastElementSx].transform.localPosition.z);

        mIndexLastElementDx = mIndexLastElementSx;
        mIndexLastElementSx = (mIndexLastElementDx + 1) % mNumButtons;
    }

    private void performTeleportOnRight()
    {
        // Mirror of the left case. With Dx 2 and Sx 3, page 2 moves one spacing left of page 3, Sx
        // becomes 2 and Dx becomes 1; Dx wraps from 0 to the last index.
        mNavBarElements[mIndexLastElementDx].transform.localPosition = new Vector3(mNavBarElements[mIndexLastElementSx].transform.localPosition.x - mDistanceBetweenPages, mNavBarElements[mIndexLastElementDx].transform.localPosition.y, mNavBarElements[mIndexLastElementDx].transform.localPosition.z);

        mIndexLastElementSx = mIndexLastElementDx;
        mIndexLastElementDx = (mIndexLastElementDx -= 1) == -1 ? mNumButtons - 1 : mIndexLastElementDx;
    }

    public void ShowContents()
    {
        if (isInitialized)
        {
            // Rebuilds the id list for mSelectedPage. The page's own configurator takes precedence
            // over the bar's menuConfiguratorId, and only one of the two is used.
            currentConfigurator.Clear();

            // setup configurator IDs
            if (navBarElemsInfo[mSelectedPage].menuConfiguratorId != string.Empty)
            {
                FillCurrentConfigurator(navBarElemsInfo[mSelectedPage].menuConfiguratorId);
            }
            // else setup navbar menu configurator
            else if (menuConfiguratorId != string.Empty)
            {
                FillCurrentConfigurator(menuConfiguratorId);
            }

            // setup content id
            if (navBarElemsInfo[mSelectedPage].contentId != string.Empty)
            {
                // The page's content id, hashed with GetHashCode, follows the configurator ids.
                currentConfigurator.Add(navBarElemsInfo[mSelectedPage].contentId.GetHashCode());
            }
            if(navBarElemsInfo[mSelectedPage].nextNavInfo != null && navBarElemsInfo[mSelectedPage].nextNavInfo.navBarIdInfo != string.Empty)
            {
                // The other nav bar is looked up by the hash of its id, and its initial page index
                // is stored before this page's contents are shown.
                var nextNavBar = UIController.Menu.GetMenuContent<UIMenu.NavBarContent>(navBarElemsInfo[mSelectedPage].nextNavInfo.navBarIdInfo.GetHashCode());
                nextNavBar.SetInitialPageToShow(navBarElemsInfo[mSelectedPage].nextNavInfo.navBarInitialPageInfo);
            }
            // Show/Hide contents
            if (navBarElemsInfo[mSelectedPage].pushUndo)
            {
                // For pushUndo pages the selection index goes back to mPreviousPage before the
                // contents open with an undo step.
                mSelectedPage = mPreviousPage;
                UIController.Menu.ShowContentsPushUndoAndHideAll(currentConfigurator.ToArray());
            }
            else
                UIController.Menu.ShowContentsAndHideAll(currentConfigurator.ToArray());
        }
    }

    private void FillCurrentConfigurator(string configId)
    {
        // The configurator is looked up by the hash of configId, and all its ids are appended in
        // order.
        int[] configInIds = StaticConf.Game.MenuConfiguratorId.GetConfigurator(configId.GetHashCode());
        for (int i = 0; i < configInIds.Length; i++)
        {
            this.currentConfigurator.Add(configInIds[i]);
        }
    }

    public void MoveToPage(string menuContent)
    {
        if (eppurSiMuove)
        {
            // Scrolling mode repeats the press path: it starts scrolling toward the page and calls
            // OnFinished at once.
            mSelectedPage = GetPageIndexFromPageContent(menuContent);
            currentPagePreview = mNavBarElements[mSelectedPage];
            mIsDrag = true;
            animationScrollBegin();
            OnFinished();
        }
        else
        {
            mPreviousPage = mSelectedPage;
            currentPagePreview.RemoveHighLightPagePreview();

            // Unlike a press, this path runs ShowContents even when the page is already selected.
            mSelectedPage = GetPageIndexFromPageContent(menuContent);
            currentPagePreview = mNavBarElements[mSelectedPage];
            currentPagePreview.HighlightPagePreview();
            ShowContents();
        }
    }

    /// <summary>
    /// Returns 0 when no contentId matches, so an unknown content moves to the first page.
    /// </summary>
    private int GetPageIndexFromPageContent(string menuContent)
    {
        for (int i = 0; i < navBarElemsInfo.Count; i++)
        {
            if (navBarElemsInfo[i].contentId == menuContent)
            {
                return i;
            }
        }
        return 0;
    }

    public void AddNavBarInfo(NavBarElemInfo[] navBarInfo)
    {
        // Only before Initialize, since the previews are built from this list then. New entries go
        // first and existing ones follow, except any whose labelTitleKey is "NavBarInventory". The
        // old list object is cleared and replaced.
        if (!isInitialized)
        {
            List<NavBarElemInfo> tmpList = new List<NavBarElemInfo>();
            for (int i = 0; i < navBarInfo.Length; i++)
            {
                tmpList.Add(navBarInfo[i]);
            }

            for (int i = 0; i < navBarElemsInfo.Count; i++)
            {
                if (navBarElemsInfo[i].labelTitleKey == "NavBarInventory")
                    continue;

                tmpList.Add(navBarElemsInfo[i]);
            }
            navBarElemsInfo.Clear();
            navBarElemsInfo = tmpList;
        }
    }

    public void Lock()
    {
		// Stops dragging and makes presses and releases be ignored until UnLock, which restores
		// dragging only when eppurSiMuove is true.
		dragPanel.enabled = false;
        isLock = true;
    }

    public void UnLock()
    {
		dragPanel.enabled = eppurSiMuove;
        isLock = false;
    }

    void OnDestroy()
    {
        PagePreviewPrefab = null;
        PageSelectorPrefab = null;
        mPageSelectorColl = null;
        if (mNavBarElements != null)
        {
            for (int i = 0; i < mNavBarElements.Length; i++)
            {
                mNavBarElements[i] = null;
            }
        }
        if (mNavBarElementsDuplicated != null)
        {
            if (mNavBarElementsDuplicated != null)
            {
                for (int i = 0; i < mNavBarElementsDuplicated.Length; i++)
                {
                    mNavBarElementsDuplicated[i] = null;
                }
            }
        }
        mScrollview = null;
        mPortalLeft = null;
        mPortalRight = null;
        currentConfigurator = null;
    }

    public delegate void pageChangedDelegate(GameObject sender);
}
