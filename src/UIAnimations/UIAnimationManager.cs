/*
 * Runs a tree of UI animations in numbered groups. Child animations (animationsInfo) and nested
 * managers (syncManagers) are sorted into GroupInfo buckets by group number. Groups play in
 * ascending order. Inside a group, all simultaneous entries start together, then the sequential
 * entries play one at a time. Each child's animationFinishedCallback points back here, so every
 * finish calls NextAnimation, which moves the INITIAL, SIMULTANEOUS, SEQUENTIAL, FINISHED state
 * machine on and then to the next group. After the last group the manager raises its own
 * animationFinishedCallback, which lets a parent advance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UIAnimations
{
    public class UIAnimationManager : UIGroupAnimation
    {
        public enum EXECUTION_TYPE
        {
            PLAY_ALL,
            ROUND_ROBIN
        }

        /// <summary>
        /// One child animation entry. isSimultaneous picks which list of its group it joins,
        /// animationGroup picks the group, and a non-DEFAULT animDir is forced on the child during
        /// Init.
        /// </summary>
        [Serializable]
        public class AnimationInfo
        {
            public UIGroupAnimation animations;

            public bool isSimultaneous = false;
            public int  animationGroup;
            public ANIMATION_DIRECTION animDir = ANIMATION_DIRECTION.DEFAULT;
        }

        /// <summary>
        /// The nested-manager counterpart of AnimationInfo. Its helpers read or write
        /// autoManagedCollider only when the referenced object is a UIAnimationManager; for any
        /// other UIGroupAnimation they do nothing or return false.
        /// </summary>
        [Serializable]
        public class UIManagerInfo
        {
            public UIGroupAnimation manager;
            public EXECUTION_TYPE   executionType;
            public int      animationGroup;
            public bool isSimultaneous;
            
            public ANIMATION_DIRECTION animDir = ANIMATION_DIRECTION.DEFAULT;

            public void SetAutoManagedCollider(bool autoManCol)
            {
                UIAnimationManager tempManager = manager as UIAnimationManager;

                if (tempManager != null)
                {
                    tempManager.autoManagedCollider = autoManCol;
                }
            }

            public bool HasAutoManagedCollider()
            {
                UIAnimationManager tempManager = manager as UIAnimationManager;

                if (tempManager != null)
                {
                    return tempManager.autoManagedCollider;
                }

                return false;
            }
        }

        /// <summary>
        /// Bucket for one group number. counterSimultaneousAnimations holds the number of
        /// simultaneous finishes still expected, minus one. counterSequentialAnimations is the
        /// index of the sequential entry now playing.
        /// </summary>
        private class GroupInfo
        {
            public List<UIGroupAnimation> animationListSimultaneous;
            public List<UIGroupAnimation> animationListSequential;
            public int counterSequentialAnimations;
            public int counterSimultaneousAnimations;
            public int animationGroup;

            ~ GroupInfo()
            {
                this.animationListSequential.Clear();
                this.animationListSimultaneous.Clear();

                this.animationListSequential   = null;
                this.animationListSimultaneous = null;
            }

            public void Create()
            {
                this.animationListSequential   = new List<UIGroupAnimation>();
                this.animationListSimultaneous = new List<UIGroupAnimation>();
            }

            /// <summary>
            /// True once the index has reached the list count (2 of 2, for example), meaning no
            /// sequential entry is left to start.
            /// </summary>
            public bool AllSequentialAnimationsFinished()
            {
                if (this.counterSequentialAnimations < this.animationListSequential.Count)
                {
                    return false;
                }

                return true;
            }

            public void ChangeAnimationState(ANIMATION_STATES state)
            {
                // Starts the sequential entry at the current index. The caller checks
                // AllSequentialAnimationsFinished first, so the index stays inside the list.
                this.animationListSequential[this.counterSequentialAnimations].ChangeAnimationState(state);
            }

            /// <summary>
            /// Both branches leave the index at 0 (an empty list has Count 0), so sequential play
            /// starts again from the first entry.
            /// </summary>
            public void UpdateSequentialCounter()
            {
                if (this.animationListSequential.Count == 0)
                {
                    this.counterSequentialAnimations = this.animationListSequential.Count;
                }
                else
                {
                    this.counterSequentialAnimations = 0;
                }
            }

            public void UpdateSimultaneousCounter()
            {
                // Set to Count - 1 because SimultaneousAnimationsFinished decrements before
                // testing. With 3 entries the counter goes 2, 1, 0, -1, and only the third finish
                // reaches -1.
                this.counterSimultaneousAnimations = this.animationListSimultaneous.Count - 1;
            }

            public void UpdateCounters()
            {
                this.UpdateSimultaneousCounter();
                this.UpdateSequentialCounter();
            }

            public void ResetGroupInfo()
            {
                this.UpdateCounters();
            }
        }

        public delegate void OnManagerAnimFinished();

        /// <summary>
        /// When set, Init collects this object's colliders, child animations receive
        /// Disable/EnableColliders calls, and nested managers have the flag switched on as well.
        /// </summary>
        public bool autoManagedCollider;
        public bool autoPlay = true;
        /// <summary>
        /// While set, the collected colliders are left alone. Instead, this object's own collider
        /// is enabled on reset and disabled on finish or skip.
        /// </summary>
        public bool canSkipAnimations;
        /// <summary>
        /// When set, finishing leaves every collider as it is, and the enclosing manager's own
        /// finish handles its colliders.
        /// </summary>
        public bool hasParentManager;

        /// <summary>
        /// Pushed onto every child after the child's own animDir. DEFAULT leaves children as
        /// configured. Once it holds another value, ForceAnimationDirectionTo cannot set it back to
        /// DEFAULT.
        /// </summary>
        public ANIMATION_DIRECTION forceAllAnimDir = ANIMATION_DIRECTION.DEFAULT;
        public AnimationInfo[]   animationsInfo;
        public UIManagerInfo[]   syncManagers;

        public OnManagerAnimFinished onManagerAnimFinished;

        /// <summary>
        /// Null when the manager has no entries at all. The play path then treats the run as
        /// finished straight away.
        /// </summary>
        private List<GroupInfo> groupAnimationsList;

        private ANIMATION_MANAGER_STATE
            currentState = ANIMATION_MANAGER_STATE.ANIMATION_STATE_SIMULTANEOUS;

        /// <summary>
        /// An index into the sorted groupAnimationsList, not a group number: groups 10 and 20 sit
        /// at indices 0 and 1.
        /// </summary>
        private int currentGroup;
        private Collider[] colliders;

        private bool isInitialized;

        private void Awake()
        {
        }

        /// <summary>
        /// With autoPlay the sequence starts on the first frame. The component is then disabled,
        /// but children still report back through their callbacks.
        /// </summary>
        private void Start()
        {
            if (this.autoPlay)
            {
                this.PlayAnimation();
            }

            base.enabled = false;
        }

        /// <summary>
        /// Guarded so the lists are built and callbacks wired only once. PlayAnimation calls this
        /// on every play, and a parent calls it on nested managers from its own Initialize.
        /// </summary>
        public override void Init()
        {
            if (!this.isInitialized)
            {
                this.CreateAnimationList();
                this.Initialize();
                this.PauseAllAnimation();
                this.isInitialized = true;
            }
        }

        private void CreateAnimationList()
        {
            if ((this.animationsInfo.Length > 0) || (this.syncManagers.Length > 0))
            {
                this.groupAnimationsList = new List<GroupInfo>();
            }
        }

        /// <summary>
        /// Animation entries are configured before manager entries. So within one list of a group,
        /// all child animations come before nested managers, each kept in array order.
        /// </summary>
        private void Initialize()
        {
            if (autoManagedCollider == true)
            {
                this.colliders = this.GetComponents<Collider>();
            }

            if (this.groupAnimationsList != null)
            {
                for (int i = 0; i < this.animationsInfo.Length; ++i)
                {
                    AnimationInfo anim = this.animationsInfo[i];

                    this.ConfigureAnimations(anim);
                }

                for (int i = 0; i < this.syncManagers.Length; ++i)
                {
                    UIManagerInfo man = this.syncManagers[i];

                    this.ConfigureManagers(man);
                }

                // Sorting waits until every entry is placed, because the group indices found while
                // configuring refer to the unsorted order.
                this.SortByGroupAnimation();
                this.ConfigureInitialState();
            }

            // Nested managers build their own groups here, after their finish callback already
            // points at this manager.
            for (int i = 0; i < this.syncManagers.Length; ++i)
            {
                this.syncManagers[i].manager.Init();
            }
        }

        /// <summary>
        /// With at least one group the machine starts at INITIAL. With none it starts at FINISHED,
        /// so the next step ends the run.
        /// </summary>
        private void ConfigureInitialState()
        {
            if (this.groupAnimationsList.Count > 0)
            {
                this.currentState = ANIMATION_MANAGER_STATE.ANIMATION_STATE_INITIAL;
            }
            else
            {
                this.currentState = ANIMATION_MANAGER_STATE.ANIMATION_STATE_FINISHED;
            }
        }

        private void ConfigureAnimations(AnimationInfo animInfo)
        {
            if (this.CheckAnimationIsEnable(animInfo))
            {
                int currentGroupId           = animInfo.animationGroup;
                int groupIndex               = this.GetIndexFromGroupValue(currentGroupId);

                // Replaces any callback the child had. Each finish of this child now calls
                // OnFinishedAnimation, which drives NextAnimation.
                animInfo.animations.animationFinishedCallback = OnFinishedAnimation;

                // groupIndex is -1 for a new group number. CheckAndCreateGroup appends that group
                // and rewrites the index to its position.
                this.CheckAndCreateGroup(currentGroupId, ref groupIndex);
                this.SettingCurrentAnimationListByType(animInfo, groupIndex);

                animInfo.animations.Validate();

                if (animInfo.animDir != ANIMATION_DIRECTION.DEFAULT)
                {
                    animInfo.animations.ForceAnimationDirectionTo(animInfo.animDir);
                }

                // Applied after the entry's own animDir, so a non-DEFAULT manager-wide direction
                // is the last one set on the child.
                animInfo.animations.ForceAnimationDirectionTo(this.forceAllAnimDir);

                // Recomputed after each add so the counters match the final list sizes: 2
                // simultaneous entries leave the counter at 1.
                this.groupAnimationsList[groupIndex].UpdateCounters();
            }
        }

        private void ConfigureManagers(UIManagerInfo manInfo)
        {
            if (this.CheckManagersIsEnable(manInfo))
            {
                int currentGroupId           = manInfo.animationGroup;
                int groupIndex               = this.GetIndexFromGroupValue(currentGroupId);

                // Nested managers report to OnFinishedGroupAnimations, which does the same as
                // OnFinishedAnimation.
                manInfo.manager.animationFinishedCallback = OnFinishedGroupAnimations;

                if (manInfo.animDir != ANIMATION_DIRECTION.DEFAULT)
                {
                    manInfo.manager.ForceAnimationDirectionTo(manInfo.animDir);
                }

                manInfo.manager.ForceAnimationDirectionTo(this.forceAllAnimDir);
                this.CheckAndCreateGroup(currentGroupId, ref groupIndex);
                this.SettingCurrentAnimationListByType (manInfo, groupIndex);

                this.groupAnimationsList[groupIndex].UpdateCounters();

                // Only true is passed down, since the flag is known to be set here. A parent never
                // switches a nested manager's own setting off.
                if (autoManagedCollider == true)
                {
                    manInfo.SetAutoManagedCollider(this.autoManagedCollider);
                }
            }
        }

        private bool CheckManagersIsEnable(UIManagerInfo manager)
        {
            if (manager.manager.enabled == true)
            {
                return true;
            }

            return true;
        }

        /// <summary>
        /// Linear search over the groups. Returns -1 when no group has that number.
        /// </summary>
        private int GetIndexFromGroupValue(int currentGroup)
        {
            for (int index = 0; index < this.groupAnimationsList.Count; ++index)
            {
                GroupInfo groupInfo = this.groupAnimationsList[index];

                if (groupInfo != null && groupInfo.animationGroup == currentGroup)
                {
                    return index;
                }
            }

            return -1;
        }

        private void SettingCurrentAnimationListByType(AnimationInfo anim, int groupIndex)
        {
            if (anim.isSimultaneous == true)
            {
                this.groupAnimationsList[groupIndex].animationListSimultaneous.Add(anim.animations);
            }
            else
            {
                this.groupAnimationsList[groupIndex].animationListSequential.Add(anim.animations);
            }
        }

        private void SettingCurrentAnimationListByType(UIManagerInfo man, int groupIndex)
        {
            if (man.isSimultaneous == true)
            {
                this.groupAnimationsList[groupIndex].animationListSimultaneous.Add(man.manager);
            }
            else
            {
                this.groupAnimationsList[groupIndex].animationListSequential.Add(man.manager);
            }
        }

        private void CheckAndCreateGroup(int currentGroupId, ref int groupIndex)
        {
            if (groupIndex == -1)
            {
                CreateGroup(currentGroupId);

                groupIndex = this.GetIndexFromGroupValue(currentGroupId);
            }
        }

        private bool CheckAnimationIsEnable(AnimationInfo animation)
        {
            if (animation.animations.enabled == true)
            {
                return true;
            }

            return true;
        }

        private bool GroupExist(int currentGroup)
        {
            for (int index = 0; index < this.groupAnimationsList.Count; ++index)
            {
                GroupInfo groupInfo = this.groupAnimationsList[index];

                if (groupInfo != null && groupInfo.animationGroup == currentGroup)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Ascending group number sets the play order: groups numbered 5, 1 and 3 play as 1, 3, 5.
        /// </summary>
        private void SortByGroupAnimation()
        {
            if (this.groupAnimationsList != null)
            {
                this.groupAnimationsList.Sort((GroupInfo x, GroupInfo y) =>
                           {
                               return x.animationGroup.CompareTo(y.animationGroup);
                           });
            }
        }

        private void CreateGroup(int currentGroup)
        {
            GroupInfo groupInfo = new GroupInfo();

            groupInfo.Create();
            groupInfo.animationGroup = currentGroup;

            this.groupAnimationsList.Add(groupInfo);
        }

        public void OnFinishedAnimation()
        {
            this.NextAnimation();
        }

        public void OnFinishedGroupAnimations()
        {
            this.NextAnimation();
        }

        private void OnFinishedAllAnimations()
        {
            // The callback fires first, so a parent manager advances before this manager
            // re-enables its colliders.
            if (this.animationFinishedCallback != null)
            {
                this.animationFinishedCallback();
            }

            if (this.hasParentManager == false)
            {
                this.EnableColliders();

                if (this.canSkipAnimations == true)
                {
                    this.collider.enabled = false;
                }
            }
        }

        /// <summary>
        /// A finish is counted down only in the SIMULTANEOUS state. In any other state this returns
        /// true at once, so sequential finishes and fresh starts advance immediately. With 2
        /// simultaneous entries the counter starts at 1: the first finish makes it 0 (false), the
        /// second makes it -1 (true).
        /// </summary>
        private bool SimultaneousAnimationsFinished()
        {
            if (this.groupAnimationsList != null)
            {
                if (this.currentState == ANIMATION_MANAGER_STATE.ANIMATION_STATE_SIMULTANEOUS)
                {
                    if ((--this.groupAnimationsList[this.currentGroup].counterSimultaneousAnimations) >= 0)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Sends PauseAnimation to every child and nested manager. Init calls it once, before any
        /// group starts.
        /// </summary>
        private void PauseAllAnimation()
        {
            foreach (AnimationInfo anim in this.animationsInfo)
            {
                anim.animations.PauseAnimation();
            }

            foreach (UIManagerInfo man in this.syncManagers)
            {
                man.manager.PauseAnimation();
            }
        }

        private void PlaySimultaneousAnimation()
        {
            foreach (UIGroupAnimation anim in this.groupAnimationsList[this.currentGroup].animationListSimultaneous)
            {
                anim.ChangeAnimationState(ANIMATION_STATES.PLAY);
            }
        }

        /// <summary>
        /// Starts only the entry at the current index. The next one is started by NextAnimation
        /// when this one reports back.
        /// </summary>
        private void PlaySequentialAnimation()
        {
            if (!this.groupAnimationsList[this.currentGroup].AllSequentialAnimationsFinished())
            {
                this.groupAnimationsList[this.currentGroup].ChangeAnimationState(ANIMATION_STATES.PLAY);
            }
        }

        /// <summary>
        /// INITIAL moves to SIMULTANEOUS if the group has simultaneous entries, otherwise to
        /// SEQUENTIAL. SIMULTANEOUS moves to SEQUENTIAL, or to FINISHED if the sequential list is
        /// empty. In SEQUENTIAL the index advances, and the state becomes FINISHED once the entry
        /// that just ended was the last.
        /// </summary>
        private void ChangeCurrentAnimationState()
        {
            if (this.groupAnimationsList != null)
            {
                if (this.currentState == ANIMATION_MANAGER_STATE.ANIMATION_STATE_INITIAL)
                {
                    if (this.groupAnimationsList[this.currentGroup].animationListSimultaneous.Count > 0)
                    {
                        this.currentState = ANIMATION_MANAGER_STATE.ANIMATION_STATE_SIMULTANEOUS;
                    }
                    else
                    {
                        this.currentState = ANIMATION_MANAGER_STATE.ANIMATION_STATE_SEQUENTIAL;
                    }
                }
                else if (this.currentState == ANIMATION_MANAGER_STATE.ANIMATION_STATE_SIMULTANEOUS)
                {
                    if (this.groupAnimationsList[this.currentGroup].animationListSequential.Count > 0)
                    {
                        this.currentState = ANIMATION_MANAGER_STATE.ANIMATION_STATE_SEQUENTIAL;
                    }
                    else
                    {
                        this.currentState = ANIMATION_MANAGER_STATE.ANIMATION_STATE_FINISHED;
                    }
                }
                else if (this.currentState == ANIMATION_MANAGER_STATE.ANIMATION_STATE_SEQUENTIAL)
                {
                    // With 3 sequential entries, finishes at index 0 and 1 stay SEQUENTIAL and
                    // move the index to 1 and 2. The finish at index 2 equals Count - 1, so the
                    // state becomes FINISHED and the index becomes 3.
                    this.currentState =
                        ((this.groupAnimationsList[this.currentGroup].counterSequentialAnimations ==
                          (this.groupAnimationsList[this.currentGroup].animationListSequential.Count - 1))
                             ? ANIMATION_MANAGER_STATE.ANIMATION_STATE_FINISHED
                             : ANIMATION_MANAGER_STATE.ANIMATION_STATE_SEQUENTIAL);

                    this.groupAnimationsList[this.currentGroup].counterSequentialAnimations += 1;
                }
            }
            else
            {
                // With no group list, any step ends the run.
                this.currentState = ANIMATION_MANAGER_STATE.ANIMATION_STATE_FINISHED;
            }
        }

        private void PlayCurrentAnimations()
        {
            switch (this.currentState)
            {
                case ANIMATION_MANAGER_STATE.ANIMATION_STATE_SIMULTANEOUS:
                {
                    this.PlaySimultaneousAnimation();
                }

                    break;
                case ANIMATION_MANAGER_STATE.ANIMATION_STATE_SEQUENTIAL:
                {
                    this.PlaySequentialAnimation();
                }

                    break;
                case ANIMATION_MANAGER_STATE.ANIMATION_STATE_FINISHED:
                {
                    // FINISHED means the current group is done. NextAnimationsGroup decides
                    // whether another group follows.
                    this.NextAnimationsGroup();
                }

                    break;
            }
        }

        private void NextAnimationsGroup()
        {
            // Incremented before the bounds check, so after the last group currentGroup equals the
            // group count until ResetAnimations sets it back to 0.
            this.currentGroup++;

            if (this.groupAnimationsList != null)
            {
                if (this.currentGroup < this.groupAnimationsList.Count)
                {
                    this.currentState = ANIMATION_MANAGER_STATE.ANIMATION_STATE_INITIAL;
                    // Re-enters NextAnimation with state INITIAL, which passes the simultaneous
                    // check and starts the new group's first step.
                    this.NextAnimation();
                }
                else
                {
                    this.OnFinishedAllAnimations();
                }
            }
            else
            {
                this.OnFinishedAllAnimations();
            }
        }

        /// <summary>
        /// The single entry point for every child finish and for a parent's start request. It waits
        /// until every simultaneous entry of the group has reported, then moves the state on and
        /// plays.
        /// </summary>
        private void NextAnimation()
        {
            if (this.SimultaneousAnimationsFinished())
            {
                this.ChangeCurrentAnimationState();
                this.PlayCurrentAnimations();
            }
        }

        /// <summary>
        /// A parent manager starts this manager through ChangeAnimationState(PLAY). The requested
        /// state is ignored and the next step runs, which after a reset is the first step.
        /// </summary>
        public override void ChangeAnimationState(ANIMATION_STATES state)
        {
            this.NextAnimation();
        }

        /// <summary>
        /// The order matters: Init must build the groups before ResetAnimations can reset them, and
        /// the reset sets state INITIAL and group index 0 before the first step runs.
        /// </summary>
        public override void PlayAnimation()
        {
            this.Init();
            this.DisableColliders();
            this.ResetAnimations();
            this.ChangeCurrentAnimationState();
            this.PlayCurrentAnimations();
        }

        public void PlayAnimationReverse()
        {
            // Stored in forceAllAnimDir, so later plain PlayAnimation calls also run backwards.
            this.ForceAnimationDirectionTo(ANIMATION_DIRECTION.BACKWARDS);
            this.PlayAnimation();
        }

        public override void PauseAnimation()
        {
            this.PauseAllAnimation();
        }

        public override void Validate()
        {
        }

        /// <summary>
        /// Skips every child and nested manager, then runs the same finish path as a normal end.
        /// The state machine and counters stay as they are until the next reset.
        /// </summary>
        public override void SkipAnimation()
        {
            foreach (AnimationInfo anim in this.animationsInfo)
            {
                SkipWithoutReport(anim.animations);
            }

            foreach (UIManagerInfo man in this.syncManagers)
            {
                SkipWithoutReport(man.manager);
            }

            if (this.collider != null)
            {
                this.collider.enabled = false;
            }

            this.EnableColliders();
            this.OnFinishedAllAnimations();
        }

        /// <summary>
        /// Skips a child with its finish callback held back, so the child does not move this
        /// manager on in the middle of its own skip.
        /// </summary>
        private static void SkipWithoutReport(UIGroupAnimation animation)
        {
            var finishedCallback = animation.animationFinishedCallback;
            animation.animationFinishedCallback = null;
            animation.SkipAnimation();
            animation.animationFinishedCallback = finishedCallback;
        }

        /// <summary>
        /// Does nothing when there are no groups. Otherwise it resets state and counters, pushes
        /// the manager-wide direction onto each child again, resets each child, and returns to the
        /// first group.
        /// </summary>
        public override void ResetAnimations()
        {
            if (this.groupAnimationsList != null)
            {
                this.ConfigureInitialState();

                foreach (GroupInfo group in this.groupAnimationsList)
                {
                    group.ResetGroupInfo();
                }

                foreach (UIManagerInfo man in this.syncManagers)
                {
                    // Managers are reset before animations, and each nested manager resets its own
                    // subtree.
                    man.manager.ForceAnimationDirectionTo(this.forceAllAnimDir);
                    man.manager.ResetAnimations();
                }

                foreach (AnimationInfo anim in this.animationsInfo)
                {
                    anim.animations.ForceAnimationDirectionTo(this.forceAllAnimDir);
                    anim.animations.ResetAnimations();
                }

                this.currentGroup = 0;

                if (this.canSkipAnimations == true)
                {
                    if (this.collider != null)
                    {
                        this.collider.enabled = true;
                    }
                }
            }
        }

        public override void ForceAnimationDirectionTo(ANIMATION_DIRECTION forceAnimDir)
        {
            // DEFAULT is ignored, so a nested manager keeps its current direction when a parent
            // passes DEFAULT.
            if (forceAnimDir != ANIMATION_DIRECTION.DEFAULT)
            {
                this.forceAllAnimDir = forceAnimDir;

                foreach (UIManagerInfo man in this.syncManagers)
                {
                    man.manager.ForceAnimationDirectionTo(forceAnimDir);
                }

                foreach (AnimationInfo anim in this.animationsInfo)
                {
                    anim.animations.ForceAnimationDirectionTo(forceAnimDir);
                }
            }
        }
        
        /// <summary>
        /// Nested managers are reached only when they have autoManagedCollider themselves. Child
        /// animations are reached when this manager has it.
        /// </summary>
        public override void DisableColliders()
        {
            if (this.canSkipAnimations == false && this.colliders != null)
            {
                foreach (Collider col in this.colliders)
                {
                    col.enabled = false;
                }
            }

            foreach (UIManagerInfo man in this.syncManagers)
            {
                if (man.HasAutoManagedCollider() == true)
                {
                    man.manager.DisableColliders();
                }
            }

            foreach (AnimationInfo anim in this.animationsInfo)
            {
                if (autoManagedCollider == true)
                {
                    anim.animations.DisableColliders();
                }
            }
        }

        public override void EnableColliders()
        {
            if (this.canSkipAnimations == false && this.colliders != null)
            {
                foreach (Collider col in this.colliders)
                {
                    col.enabled = true;
                }
            }

            foreach (UIManagerInfo man in this.syncManagers)
            {
                if (man.HasAutoManagedCollider() == true)
                {
                    man.manager.EnableColliders();
                }
            }

            foreach (AnimationInfo anim in this.animationsInfo)
            {
                if (autoManagedCollider == true)
                {
                    anim.animations.EnableColliders();
                }
            }
        }

        private void OnDestroy()
        {
            if (groupAnimationsList != null)
            {
                this.groupAnimationsList.Clear();
                this.groupAnimationsList = null;
            }

            this.colliders = null;
        }
    }
}
