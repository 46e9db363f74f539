/*
 * A contractor type that adds no members of its own.
 */
using UnityEngine;

namespace FootballManagement
{
	public class Sponsor : Contractor
	{
        public Sponsor()
        {
        }
	}
}
