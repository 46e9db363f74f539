/*
 * Holds one player's contract as plain value fields: the player, up to two contracting teams,
 * per-match and per-event bonus amounts, condition and phase, three relation values, and captain
 * and renegotiation flags.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using FootballManagement;

namespace FootballManagement.PlayerContractData
{
    public struct PlayerContractDataInfo
    {
        public string id;
        public int playerId;
        public TeamId contractorId;
        public TeamId additionalContractorId;
        public int matchMoney;
        public int goalMoney;
        public int assistMoney;
        public int manOfTheMatchMoney;
        public ContractCondition condition;
        public ContractPhase phase;
        public float relation;
        public float auxiliaryRelation;
        public float auxiliaryRelation2;
        public bool captain;
        public bool renegotiable;
    }
}
