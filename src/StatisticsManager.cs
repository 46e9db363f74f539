/*
 * Fills five StatisticItem rows for the main player when a consumable is being considered. Each
 * row gets the player's skill including equipment, plus the change this consumable would bring.
 * That change is measured against the consumable of the same type that is already equipped.
 * SetStatValues caches the main player. UpdatePlayerSkill reads that cached player to redraw every
 * row with no change, so SetStatValues must run first.
 */
using FootballManagement;
using UnityEngine;

public class StatisticsManager : MonoBehaviour
{
    [SerializeField]
    private StatisticItem statPower = null;

    [SerializeField]
    private StatisticItem statEndurance = null;

    [SerializeField]
    private StatisticItem statTecnique = null;

    [SerializeField]
    private StatisticItem statControl = null;

    [SerializeField]
    private StatisticItem statVision = null;
    
    private Player mainPlayer;

    private void Awake()
    {
        this.enabled = false;
    }

    public void SetStatValues(ConsumableData consumableInfo)
    {
        mainPlayer = ManagementDataManager.GetInstance().MainPlayer;
        // The nullable result is empty when nothing of this type is equipped; the new consumable's
        // full modifiers then count as the increase.
        PlayerConsumable? equippedPlayerConsumable = mainPlayer.Data.GetEquippedConsumable(consumableInfo.Type);

        int powerIncrease = consumableInfo.SkillsMods.power;
        int enduranceIncrease = consumableInfo.SkillsMods.endurance;
        int tecniqueIncrease = consumableInfo.SkillsMods.technique;
        int controlIncrease = consumableInfo.SkillsMods.control;
        int visionIncrease = consumableInfo.SkillsMods.vision;
        if (equippedPlayerConsumable.HasValue)
        {
            // Example: the new item gives power +5. With +3 equipped, the row shows +2 in green.
            // With +8 equipped, it shows -3, which StatisticItem draws in red.
            ConsumableData equippedConsumableData = ManagementDataManager.GetInstance().GetConsumableById(equippedPlayerConsumable.Value.id);
            powerIncrease -= equippedConsumableData.SkillsMods.power;
            enduranceIncrease -= equippedConsumableData.SkillsMods.endurance;
            tecniqueIncrease -= equippedConsumableData.SkillsMods.technique;
            controlIncrease -= equippedConsumableData.SkillsMods.control;
            visionIncrease -= equippedConsumableData.SkillsMods.vision;
        }
        //power
        statPower.SetValues(mainPlayer.FootballSkillsWithEquip.power, powerIncrease);

        //endurance
        statEndurance.SetValues(mainPlayer.FootballSkillsWithEquip.endurance, enduranceIncrease);

        //technique
        statTecnique.SetValues(mainPlayer.FootballSkillsWithEquip.technique, tecniqueIncrease);

        //control
        statControl.SetValues(mainPlayer.FootballSkillsWithEquip.control, controlIncrease);

        //vision
        statVision.SetValues(mainPlayer.FootballSkillsWithEquip.vision, visionIncrease);
    } 

    public void UpdatePlayerSkill(ConsumableData consumableInfo)
    {
        //power
        statPower.SetValues(mainPlayer.FootballSkillsWithEquip.power, 0);

        //endurance
        statEndurance.SetValues(mainPlayer.FootballSkillsWithEquip.endurance, 0);

        //technique
        statTecnique.SetValues(mainPlayer.FootballSkillsWithEquip.technique, 0);

        //control
        statControl.SetValues(mainPlayer.FootballSkillsWithEquip.control, 0);

        //vision
        statVision.SetValues(mainPlayer.FootballSkillsWithEquip.vision, 0);
    }

    void OnDestroy()
    {
        // References are dropped on destroy; after this, UpdatePlayerSkill has no player to read.
        mainPlayer = null;
        statPower = null;
        statEndurance = null;
        statTecnique = null;
        statControl = null;
        statVision = null;
    }
}
