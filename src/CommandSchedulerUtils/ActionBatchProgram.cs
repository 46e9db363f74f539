/*
 * Stores command programs, each an ordered list of batch IDs with optional setup callbacks, and
 * runs one of them on a CommandScheduler. Programs keep their registration order, which
 * GetOrderedProgramsID exposes so callers can address the first or second program. RunProgram
 * records the current ID, then fetches, sets up and pushes each batch in order before starting the
 * scheduler.
 */
namespace CommandSchedulerUtils
{
	using System;
	using System.Collections.Generic;
	
	public class ActionBatchProgram
	{
		private List<int> programsID;
		private Dictionary<int, List<StaticConf.BatchID>> programs;
		private Dictionary<int, Dictionary<StaticConf.BatchID, Action<BaseCommandsBatch>>> programsBatchSetup;
		
		public int CurrentProgram
		{
			get; 
			private set;
		}
		
		public ActionBatchProgram()
		{
			this.CurrentProgram = 0;
			this.programsID = new List<int>();
			this.programs = new Dictionary<int, List<StaticConf.BatchID>>(); 
			this.programsBatchSetup = new Dictionary<int, Dictionary<StaticConf.BatchID, Action<BaseCommandsBatch>>>();
		}
		
		public void AddProgram(int programId)
		{
			// Adding an existing ID is ignored, so the program keeps the order and batches it was
			// first given.
			if(!this.programs.ContainsKey(programId))
			{
				this.programsID.Add(programId);
				this.programs.Add(programId, new List<StaticConf.BatchID>());
				this.programsBatchSetup.Add(programId, new Dictionary<StaticConf.BatchID, Action<BaseCommandsBatch>>());
			}
		}
		
		public void AddBatch(int programId, StaticConf.BatchID batchId, Action<BaseCommandsBatch> batchSetup = null)
		{
			// Batches for an unknown program are dropped without notice. Adding the same batch ID
			// twice to one program throws from the setup dictionary.
			if(this.programs.ContainsKey(programId))
			{
				this.programs[programId].Add(batchId);
				this.programsBatchSetup[programId].Add(batchId, batchSetup);
			}
		}
		
		public void RunProgram(int programId, CommandScheduler scheduler)
		{
			this.CurrentProgram = programId;
			scheduler.SetProgramID(this.CurrentProgram);
			for(int i = 0; i < this.programs[this.CurrentProgram].Count; ++i)
			{
				StaticConf.BatchID batchId = this.programs[this.CurrentProgram][i];
				BaseCommandsBatch batch = scheduler.GetCommandsBatch(batchId);
				// A null setup means the batch is pushed exactly as fetched.
				if(this.programsBatchSetup[this.CurrentProgram][batchId] != null)
				{
					this.programsBatchSetup[this.CurrentProgram][batchId](batch);
				}
				scheduler.PushCommandsBatch(batch, false);
			}
			scheduler.StartCommandsBatch();
		}
		
		public int[] GetOrderedProgramsID()
		{
			return this.programsID.ToArray();
		}
		
		~ActionBatchProgram()
		{
			this.programsID.Clear();
			this.programs.Clear();
			this.programsBatchSetup.Clear();
		}
	}
}
