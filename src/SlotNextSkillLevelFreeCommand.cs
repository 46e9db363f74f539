/*
 * Prize that raises one staff member's skill level. Available allows it only below a cap that
 * depends on the staff type and rank; Execute adds the parameter's amount to the matching level,
 * clamps it and writes the staff data back through ApplyData.
 */
using UnityEngine;
using FootballManagement;

public class SlotNextSkillLevelFreeCommandParam : PrizeCommandParam
{
	private Utils.Staff.StaffType kindOfStaff;
	
	public Utils.Staff.StaffType KindOfStaff
	{
		get
		{
			return kindOfStaff;
		}
		set
		{
			kindOfStaff = value;
		}
	}
}

public class SlotNextSkillLevelFreeCommand : PrizeCommand
{
	public override bool Available ()
	{
		bool available = false;
		int level = 0, limitSkill = 0, rank = 0;
		SlotNextSkillLevelFreeCommandParam tmpParam = (SlotNextSkillLevelFreeCommandParam)param;
		
		switch(tmpParam.KindOfStaff)
		{
		case Utils.Staff.StaffType.PersonalCoach:
			level = ManagementDataManager.GetInstance().MainPlayer.Data.Staff.personalCoachLevel;
			
			rank = Utils.Staff.GetRank(tmpParam.KindOfStaff);
			limitSkill = 10;
			
			// The cap is limitSkill × (rank + 1): a personal coach at rank 1 caps at 20, so level
			// 19 is available and 20 is not; a mentor at rank 0 caps at 5. Staff types without a
			// case return false.
			if (level >= limitSkill*(rank+1))
			{
				available = false;
			}
			else
			{
				available = true;
			}
			break;
		case Utils.Staff.StaffType.PersonalTrainer:
			level = ManagementDataManager.GetInstance().MainPlayer.Data.Staff.personalTrainerLevel;
			
			rank = Utils.Staff.GetRank(tmpParam.KindOfStaff);
			limitSkill = 10;
			
			if (level >= limitSkill*(rank+1))
			{
				available = false;
			}
			else
			{
				available = true;
			}
			break;			
		case Utils.Staff.StaffType.Mentor:
			level = ManagementDataManager.GetInstance().MainPlayer.Data.Staff.mentorLevel;
			
			rank = Utils.Staff.GetRank(tmpParam.KindOfStaff);
			limitSkill = 5;
			
			if (level >= limitSkill*(rank+1))
			{
				available = false;
			}
			else
			{
				available = true;
			}
			break;
		}
		
		return available;
	}
	
	/// <summary>
	/// Method that executes this event
	/// </summary>
	public override void Execute ()
	{
		SlotNextSkillLevelFreeCommandParam tmpParam = (SlotNextSkillLevelFreeCommandParam)param;
	
		Player player = ManagementDataManager.GetInstance().MainPlayer;
		PlayerStaffData staffData = player.Data.Staff;
		
		int newLevel = 0;
		switch(tmpParam.KindOfStaff)
		{
		case Utils.Staff.StaffType.PersonalCoach:
			
			// Clamp value
			newLevel = Mathf.Clamp(staffData.personalCoachLevel + tmpParam.Amount, 0, 41);
			staffData.personalCoachLevel = newLevel;
			break;
		case Utils.Staff.StaffType.PersonalTrainer:
			
			// Clamp value
			newLevel = Mathf.Clamp(staffData.personalTrainerLevel + tmpParam.Amount, 0, 41);
			staffData.personalTrainerLevel = newLevel;
			break;
		case Utils.Staff.StaffType.Mentor:
			
			// Clamp value
			newLevel = Mathf.Clamp(staffData.mentorLevel + tmpParam.Amount, 0, 6);
			staffData.mentorLevel = newLevel;
			break;
		}
	
		// Staff types without a case leave every level unchanged, but ApplyData still runs.
		player.Data.ApplyData(staffData);
	}
}
