using System;
using UnityEngine;
using Utils;

namespace UIMenu
{
    /// <summary>
    /// One staff upgrade button; pressing it reports its staff type to the callback given in
    /// SetInfo.
    /// </summary>
    public class UIStaffElem : MonoBehaviour
    {
        [SerializeField]
        private UILabel bonus = null;
        [SerializeField]
        private UIWidgetAlpha upgradeButton = null;
        [SerializeField]
        private UISprite icon = null;

        Staff.StaffType type;

        Action<Staff.StaffType> onButtonPress;

        public Staff.StaffType ElemType
        {
            get { return type; }
        }

        private void Awake()
        {
            this.enabled = false;
        }

        /// <summary>
        /// atlasName is accepted but not applied; only the sprite name is set.
        /// </summary>
        public void SetInfo(Staff.StaffType iType, string atlasName, string spriteName, Action<Staff.StaffType> iOnButtonPress)
        {
            onButtonPress = iOnButtonPress;
            type = iType;
            icon.spriteName = spriteName;
        }

        /// <summary>
        /// At quality "5" the button's collider is turned off so it takes no more presses, except
        /// for the personal coach and trainer, whose levels go on to 41; lower values leave it as it is.
        /// </summary>
        public void UpdateElem(string iQuality)
        {
            if (iQuality == "5" && type != Staff.StaffType.PersonalCoach && type != Staff.StaffType.PersonalTrainer)
                DisableUpgrade();
        }

        public void DisableUpgrade()
        {
            this.collider.enabled = false;
        }

        /// <summary>
        /// Throws if SetInfo was never called, because onButtonPress is then null.
        /// </summary>
        public void OnStaffPressed(GameObject sender)
        {
            onButtonPress(type);
        }
    }
}
