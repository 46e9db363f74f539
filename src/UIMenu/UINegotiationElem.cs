namespace UIMenu
{
    using UnityEngine;
    /// <summary>
    /// Card in the negotiation grid showing one pay line's name and amount.
    /// </summary>
    public class UINegotiationElem : MonoBehaviour
    {
        [SerializeField] //TIER 1 ELEM
        private UILabel nameLabel;

        [SerializeField] //TIER 2 ELEM
        private UILabel goldAmount;
      
        void Awake()
        {
            //Disable by default during initialization
            enabled = false;                      
        }      

        /// <summary>
        /// Rellena la información de la carta.
        /// </summary>
        /// <param name="nameLabel">NameLabel or Name id</param>
        /// <param name="goldAmmount">Gold amount to show</param>
        /// <param name="order">Order we want to issue under the custom grid manager</param>
        public void SetInfo(string order, string iNameLabel, string iGoldAmount)
        {
            //Fast bug fix attempt
            if(!string.IsNullOrEmpty(order))
            {
                // The game object is named after the order string, which is what the grid uses to
                // order its cards.
                this.gameObject.name = order;
            }

            if(!string.IsNullOrEmpty(iNameLabel))
            {
                nameLabel.text = iNameLabel;
            }

            // The amount is always written; null or empty names and orders keep their previous
            // values.
            goldAmount.text = iGoldAmount;
        }

        /// <summary>
        /// Rellena la información de la carta.
        /// </summary>
        /// <param name="nameLabel">NameLabel or Name id</param>
        /// <param name="goldAmmount">Gold amount to show</param>
        public void SetInfo(string iNameLabel, string iGoldAmount)
        {
            SetInfo(null, iNameLabel, iGoldAmount);
        }

        /// <summary>
        /// Sets the Gold ammount
        /// </summary>
        /// <param name="iGoldAmount">Gold amount</param>
        public void SetInfo(string iGoldAmount)
        {
            SetInfo(null, null, iGoldAmount);
        }

    }
}
