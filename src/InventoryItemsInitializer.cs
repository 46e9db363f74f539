/*
 * Owns the serialised array of InventoryItem assets and, on Initialize, rebuilds the state they do
 * not serialise. It first recomputes each item's name hash, then attaches a prize command to each
 * of thirteen fixed item names. Items are found by comparing the hash of a name string against
 * each item's cached itemNameHash, so the hashes must be current before any lookup. Each command
 * gets a parameter object naming a skill, feat or team property and an amount, so running the
 * item's command later applies that prize to the main player or their club.
 */
using UnityEngine;
using Utils;

public class InventoryItemsInitializer : ScriptableObject
{
    /// <summary>
    /// Filled in the Unity inspector. Every entry is dereferenced by Initialize and by the hash
    /// lookup, so a null slot throws NullReferenceException there.
    /// </summary>
    [SerializeField]
    private InventoryItem[] m_items;

    /// <summary>
    /// Order matters: SetCommands finds items by itemNameHash, which is not serialised and is 0 on
    /// freshly loaded items until this loop recomputes it.
    /// </summary>
    public void Initialize()
    {
        foreach (InventoryItem item in m_items)
        {
            item.CalculateItemHashName();
        }

		SetCommands();
    }

    /// <summary>
    /// Direct access by array position; an index outside 0 to GetItemsAmount() - 1 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public InventoryItem this[int index]
    {
        get
        {
            return m_items[index];
        }
        set
        {
            m_items[index] = value;
        }
    }

    public int GetItemsAmount()
    {
        return m_items.Length;
    }

    /// <summary>
    /// Linear scan that returns the first item whose cached hash equals hashcode, or null when none
    /// does. If two names hash alike, the earlier array entry wins.
    /// </summary>
    public InventoryItem GetItemByHashCode(int hashcode)
    {
        InventoryItem t_item = null;
        int t_itemCount = m_items.Length;

        for (int i = 0; i < t_itemCount; i++)
        {
            if (m_items[i].itemNameHash == hashcode)
            {
                t_item = m_items[i];
				break;
            }
        }

        return t_item;
    }

    public InventoryItem GetItemById(string identifier)
    {
        // Hashes the identifier with the same string.GetHashCode that CalculateItemHashName uses,
        // so it matches an item whose nameKey is exactly this string; a null identifier throws.
        return this.GetItemByHashCode(identifier.GetHashCode());
    }
	
	/// <summary>
	/// Builds and attaches one command per prize item, and every block follows the same steps. It
	/// creates the parameter object, sets its amount and target, wraps it in the matching command
	/// type with SetParam, then finds the item by its precomputed name hash and assigns the
	/// command. If no item has that name, the lookup returns null and the assignment throws
	/// NullReferenceException, which stops the remaining blocks. Items whose names are not listed
	/// keep whatever command they had.
	/// </summary>
	private void SetCommands()
	{
		InventoryItem m_item;
		
		// SkillControl10
		ItemSkillPrizeCommandParam t_SkillControl10Params = new ItemSkillPrizeCommandParam();
		// Amount 10 comes from the static field, and ItemSkillPrizeCommand passes it unchanged to
		// the player's control bonus grant.
		t_SkillControl10Params.Amount = m_itemSkillControlPrize10Amount;
		t_SkillControl10Params.Skill = SkillType.CONTROL;
		
		ItemSkillPrizeCommand m_skillControl10Command = new ItemSkillPrizeCommand();
		m_skillControl10Command.SetParam(t_SkillControl10Params);
		
		m_item = this.GetItemByHashCode(m_itemSkillControlPrize10);
		m_item.command = m_skillControl10Command;
		
		// SkillEndurance10
		ItemSkillPrizeCommandParam t_SkillEndurance10Params = new ItemSkillPrizeCommandParam();
		t_SkillEndurance10Params.Amount = m_itemSkillEndurancePrize10Amount;
		t_SkillEndurance10Params.Skill = SkillType.ENDURANCE;
		
		ItemSkillPrizeCommand m_skillEndurance10Command = new ItemSkillPrizeCommand();
		m_skillEndurance10Command.SetParam(t_SkillEndurance10Params);
		
		m_item = this.GetItemByHashCode(m_itemSkillEndurancePrize10);
		m_item.command = m_skillEndurance10Command;
		
		// SkillPower10
		ItemSkillPrizeCommandParam t_SkillPower10Params = new ItemSkillPrizeCommandParam();
		t_SkillPower10Params.Amount = m_itemSkillPowerPrize10Amount;
		t_SkillPower10Params.Skill = SkillType.POWER;
		
		ItemSkillPrizeCommand m_skillPower10Command = new ItemSkillPrizeCommand();
		m_skillPower10Command.SetParam(t_SkillPower10Params);
		
		m_item = this.GetItemByHashCode(m_itemSkillPowerPrize10);
		m_item.command = m_skillPower10Command;
		
		// SkillTechnique10
		ItemSkillPrizeCommandParam t_SkillTechnique10Params = new ItemSkillPrizeCommandParam();
		t_SkillTechnique10Params.Amount = m_itemSkillTechniquePrize10Amount;
		t_SkillTechnique10Params.Skill = SkillType.TECHNIQUE;
		
		ItemSkillPrizeCommand m_skillTechnique10Command = new ItemSkillPrizeCommand();
		m_skillTechnique10Command.SetParam(t_SkillTechnique10Params);
		
		m_item = this.GetItemByHashCode(m_itemSkillTechniquePrize10);
		m_item.command = m_skillTechnique10Command;
		
		// SkillVision10
		ItemSkillPrizeCommandParam t_SkillVision10Params = new ItemSkillPrizeCommandParam();
		t_SkillVision10Params.Amount = m_itemSkillVisionPrize10Amount;
		t_SkillVision10Params.Skill = SkillType.VISION;
		
		ItemSkillPrizeCommand m_skillVision10Command = new ItemSkillPrizeCommand();
		m_skillVision10Command.SetParam(t_SkillVision10Params);
		
		m_item = this.GetItemByHashCode(m_itemSkillVisionPrize10);
		m_item.command = m_skillVision10Command;
		
		// StrongestTeamAttack
		ItemStrongestTeamCommandParam t_StrongestTeamAttackParams = new ItemStrongestTeamCommandParam();
		// ItemStrongestTeamCommand applies Amount to the player's club rather than to the player,
		// so this item gives the club an attack bonus of 2.
		t_StrongestTeamAttackParams.Amount = m_itemStrongestTeamAttackAmount;
		t_StrongestTeamAttackParams.Property = ItemTeamProperty.ATTACK;
		
		ItemStrongestTeamCommand m_strongestTeamAttackCommand = new ItemStrongestTeamCommand();
		m_strongestTeamAttackCommand.SetParam(t_StrongestTeamAttackParams);
		
		m_item = this.GetItemByHashCode(m_itemStrongestTeamAttack);
		m_item.command = m_strongestTeamAttackCommand;
		
		// StrongestTeamDefense
		ItemStrongestTeamCommandParam t_StrongestTeamDefenseParams = new ItemStrongestTeamCommandParam();
		t_StrongestTeamDefenseParams.Amount = m_itemStrongestTeamDefenseAmount;
		t_StrongestTeamDefenseParams.Property = ItemTeamProperty.DEFENSE;
		
		ItemStrongestTeamCommand m_strongestTeamDefenseCommand = new ItemStrongestTeamCommand();
		m_strongestTeamDefenseCommand.SetParam(t_StrongestTeamDefenseParams);
		
		m_item = this.GetItemByHashCode(m_itemStrongestTeamDefense);
		m_item.command = m_strongestTeamDefenseCommand;
		
		// StrongestTeamOverall
		ItemStrongestTeamCommandParam t_StrongestTeamOverallParams = new ItemStrongestTeamCommandParam();
		t_StrongestTeamOverallParams.Amount = m_itemStrongestTeamOverallAmount;
		// OVERALL with Amount 1 makes the command grant both the club attack bonus and the club
		// defence bonus, 1 each.
		t_StrongestTeamOverallParams.Property = ItemTeamProperty.OVERALL;
		
		ItemStrongestTeamCommand m_strongestTeamOverallCommand = new ItemStrongestTeamCommand();
		m_strongestTeamOverallCommand.SetParam(t_StrongestTeamOverallParams);
		
		m_item = this.GetItemByHashCode(m_itemStrongestTeamOverall);
		m_item.command = m_strongestTeamOverallCommand;
		
		// OpportunitiesAttack
		ItemOpportunitiesCommandParam t_OpportunitiesAttackParams = new ItemOpportunitiesCommandParam();
		// ItemOpportunitiesCommand forwards Amount to the player's opportunity grants, here 2
		// attack opportunities.
		t_OpportunitiesAttackParams.Amount = m_itemOpportunitiesAttackAmount;
		t_OpportunitiesAttackParams.Property = ItemTeamProperty.ATTACK;
		
		ItemOpportunitiesCommand m_OpportunitiesAttackCommand = new ItemOpportunitiesCommand();
		m_OpportunitiesAttackCommand.SetParam(t_OpportunitiesAttackParams);
		
		m_item = this.GetItemByHashCode(m_itemOpportunitiesAttack);
		m_item.command = m_OpportunitiesAttackCommand;
		
		// OpportunitiesDefense
		ItemOpportunitiesCommandParam t_OpportunitiesDefenseParams = new ItemOpportunitiesCommandParam();
		t_OpportunitiesDefenseParams.Amount = m_itemOpportunitiesDefenseAmount;
		t_OpportunitiesDefenseParams.Property = ItemTeamProperty.DEFENSE;
		
		ItemOpportunitiesCommand m_OpportunitiesDefenseCommand = new ItemOpportunitiesCommand();
		m_OpportunitiesDefenseCommand.SetParam(t_OpportunitiesDefenseParams);
		
		m_item = this.GetItemByHashCode(m_itemOpportunitiesDefense);
		m_item.command = m_OpportunitiesDefenseCommand;
		
		// OpportunitiesPlay
		ItemOpportunitiesCommandParam t_OpportunitiesPlayParams = new ItemOpportunitiesCommandParam();
		t_OpportunitiesPlayParams.Amount = m_itemOpportunitiesPlayAmount;
		// The OpportunitiesPlay item maps to the OVERALL property, granting overall opportunities.
		t_OpportunitiesPlayParams.Property = ItemTeamProperty.OVERALL;
		
		ItemOpportunitiesCommand m_OpportunitiesPlayCommand = new ItemOpportunitiesCommand();
		m_OpportunitiesPlayCommand.SetParam(t_OpportunitiesPlayParams);
		
		m_item = this.GetItemByHashCode(m_itemOpportunitiesPlay);
		m_item.command = m_OpportunitiesPlayCommand;
		
		// Powershot
		ItemFeatPrizeCommandParam t_powershotParams = new ItemFeatPrizeCommandParam();
		
		// Both feat amounts are 1, and ItemFeatPrizeCommand passes a fixed 5 to its grants, so
		// Amount does not change what this command gives.
		t_powershotParams.Amount = m_itemCurveshotAmount;
		t_powershotParams.Skill = SkillType.POWER_FEAT;
		
		ItemFeatPrizeCommand t_powershotCommand = new ItemFeatPrizeCommand();
		t_powershotCommand.SetParam(t_powershotParams);
		
		// The item named "powerFeat" receives the POWER_FEAT command, and the one named
		// "techniqueFeat" receives the TECHNIQUE_FEAT command below.
		m_item = this.GetItemByHashCode(m_itemPowershot);
		m_item.command = t_powershotCommand;
		
		// Curveshot
		ItemFeatPrizeCommandParam t_curveshotParams = new ItemFeatPrizeCommandParam();
		
		t_curveshotParams.Amount = m_itemPowershotAmount;
		t_curveshotParams.Skill = SkillType.TECHNIQUE_FEAT;
		
		ItemFeatPrizeCommand t_curveshotCommand = new ItemFeatPrizeCommand();
		t_curveshotCommand.SetParam(t_curveshotParams);
		
		m_item = this.GetItemByHashCode(m_itemCurveshot);
		m_item.command = t_curveshotCommand;
	}
	
    // SkillControl10
    private static readonly int m_itemSkillControlPrize10 = "SkillControl10".GetHashCode();
    private static readonly int m_itemSkillControlPrize10Amount = 10;

	// SkillEndurance10
    private static readonly int m_itemSkillEndurancePrize10 = "SkillEndurance10".GetHashCode();
    private static readonly int m_itemSkillEndurancePrize10Amount = 10;

	// SkillPower10
    private static readonly int m_itemSkillPowerPrize10 = "SkillPower10".GetHashCode();
    private static readonly int m_itemSkillPowerPrize10Amount = 10;

	// SkillTechnique10
    private static readonly int m_itemSkillTechniquePrize10 = "SkillTechnique10".GetHashCode();
    private static readonly int m_itemSkillTechniquePrize10Amount = 10;

	// SkillVision10
    private static readonly int m_itemSkillVisionPrize10 = "SkillVision10".GetHashCode();
    private static readonly int m_itemSkillVisionPrize10Amount = 10;
	
	// StrongestTeamAttack
	private static readonly int m_itemStrongestTeamAttack = "StrongestTeamAttack".GetHashCode();
    /// <summary>
    /// Team-wide prizes use smaller amounts: 2 for attack or defence alone, 1 for overall, which
    /// grants both.
    /// </summary>
    private static readonly int m_itemStrongestTeamAttackAmount = 2;

	// itemStrongestTeamDefense
	private static readonly int m_itemStrongestTeamDefense = "StrongestTeamDefense".GetHashCode();
    private static readonly int m_itemStrongestTeamDefenseAmount = 2;
	
	// itemStrongestTeamOverall
	private static readonly int m_itemStrongestTeamOverall = "StrongestTeamOverall".GetHashCode();
    private static readonly int m_itemStrongestTeamOverallAmount = 1;

	// itemOpportunitiesAttack
	private static readonly int m_itemOpportunitiesAttack = "OpportunitiesAttack".GetHashCode();
    private static readonly int m_itemOpportunitiesAttackAmount = 2;

	// itemOpportunitiesDefense
	private static readonly int m_itemOpportunitiesDefense = "OpportunitiesDefense".GetHashCode();
    private static readonly int m_itemOpportunitiesDefenseAmount = 2;
	
	// itemOpportunitiesPlay
	private static readonly int m_itemOpportunitiesPlay = "OpportunitiesPlay".GetHashCode();
    private static readonly int m_itemOpportunitiesPlayAmount = 1;

	// itemCurveshot
	private static readonly int m_itemCurveshot = "techniqueFeat".GetHashCode();
	private static readonly int m_itemCurveshotAmount = 1;
	
	// itemPowershot
	private static readonly int m_itemPowershot = "powerFeat".GetHashCode();
	private static readonly int m_itemPowershotAmount = 1;
}
