/*
 * Fills a grid with sponsor cells. For each SponsorData, AddSponsor finds the inspector entry with
 * the same ID to get the name and sprite. It shows the sponsor's money and marks the cell active
 * when the main player has that sponsor. UpdateElem refreshes those active states.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UIMenu
{
    [Serializable]
    public class SponsorElem
    {
        public string id;
        public string name;
        public string spriteName;
    }

	public class UISponsorFiller : UIGridFiller
	{
        [SerializeField]
        private SponsorElem[] sponsorMatch = null;

		private List<UISponsorElem> uiElem = new List<UISponsorElem>();

        /// <summary>
        /// Returns the last entry with a matching id, or null. AddSponsor reads its fields, so each
        /// sponsor ID needs an entry.
        /// </summary>
        private SponsorElem GetSponsorElem(string id)
        {
            SponsorElem elem = null;
            for (int i = 0; i < sponsorMatch.Length; i++)
            {
                if (sponsorMatch[i].id == id)
                    elem = sponsorMatch[i];
            }
            return elem;
        }

		public void AddSponsor(FootballManagement.SponsorData sponsor)
		{
            SponsorElem elem = GetSponsorElem(sponsor.ID);
            UISponsorElem comp = this.AddElem().gameObject.GetComponent<UISponsorElem>();
			comp.SetInfo(elem.id, elem.name, sponsor.Money.ToString(), elem.spriteName);
            // HasSponsor is given the hash code of the sponsor's ID string.
            comp.SetActive(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.HasSponsor(sponsor.ID.GetHashCode()));
			uiElem.Add(comp);
		}

		public void UpdateElem(FootballManagement.SponsorData[] sponsor)
		{
			// Cells and sponsors are paired by index. The array must follow the order of the
			// AddSponsor calls and hold at least as many items as there are cells.
			for (int i = 0; i < uiElem.Count; i++)
			{
				uiElem[i].SetActive(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.HasSponsor(sponsor[i].ID.GetHashCode()));
			}
		}
	}
}
