/*
 * Runs queued batches of commands one batch at a time and, within a batch, one enabled command at
 * a time. Batches are pushed into a FIFO buffer, which can optionally be re-sorted by priority,
 * and StartCommandsBatch dequeues the first. Each command runs either at once (Sync) or after its
 * frameToWait frames, which Update counts. A command reports completion through the CommandEnd
 * callback, which advances to the next command and then to the next batch. Subscribers are told
 * when batches start, end or are interrupted, and when the program ends or is interrupted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CommandScheduler : MonoBehaviour {
  /// <summary>
  /// Sync runs a command as soon as it is reached; Update enables this component so that Update
  /// delays the command by its frameToWait.
  /// </summary>
  public enum ExecuteOptions {
    Sync,
    Update
  }

  public event Action<StaticConf.BatchID, int> OnBatchStart;
  public event Action<StaticConf.BatchID, int> OnBatchEnd;
  public event Action<StaticConf.BatchID, int> OnBatchInterrupt;

  public event Action<int> OnProgramEnd;
  public event Action<int, StaticConf.BatchID, int> OnProgramInterrupt;

  private BaseCommandsBatch currentBatch;
  private BaseCommand currentCommand;
  private int currentCommandIndex;
  /// <summary>
  /// Frames counted by Update while an Update-mode command waits; it is reset to 0 when the command
  /// fires.
  /// </summary>
  private int frameCount;
  /// <summary>
  /// True once the current command has been handed Execute, so InterruptCurrentCommand can tell a
  /// running command from one still waiting for its frames.
  /// </summary>
  private bool currentCommandExecuted;
  /// <summary>
  /// Makes the batch start notification fire once, on the first command actually executed, rather
  /// than when the batch is selected.
  /// </summary>
  private bool currentBatchStarted;

  public BatchRepository batchRepository;


  /// <summary>
  /// Pending batches; index 0 is the one SelectNextBatch takes next.
  /// </summary>
  private List<BaseCommandsBatch> buffer = new List<BaseCommandsBatch>();

  /*----[ PROPERTIES FOR STATES ] ---- */
  public int CurrentProgramId { get; private set; }

  public StaticConf.BatchID CurrentBatchID {
    get { return currentBatch.ID; }
  }

  public StaticConf.CommandsID CurrentCommandID {
    get { return currentCommand != null ? currentCommand.ID : StaticConf.CommandsID.NONE; }
  }
  public Int32 CurrentBatchUID {
    get { return currentBatch != null ? currentBatch.UID : -1; }
  }

  public Int32 CurrentCommandUID {
    get { return currentCommand != null ? currentCommand.UID : -1; }
  }

  public int CurrentCommandIndex {
    get { return currentCommandIndex; }
  }

  public int BufferCount {
    get { return buffer.Count; }
  }

  public int CurrentBatchCommandCount {
    get { return currentBatch != null ? currentBatch.commands.Count : 0; }
  }

  //Start and Update are only visible in the editor if this class inherits from MonoBehaviour
  private void Awake() { enabled = false; }

  private void Update() {
    // Pre-increment: with frameToWait 3 the command fires on the third Update after it is reached,
    // and with 0 or 1 it fires on the first.
    if (++frameCount >= currentCommand.frameToWait) {
      frameCount = 0;

      // Disabled before executing so frames stop being counted while the command runs; a later
      // Update-mode command re-enables the component.
      enabled = false;
      ExecuteCommand(currentBatch, currentCommand);
    }
  }

  private void OnDestroy() {
    buffer.Clear();
    buffer = null;
    currentBatch = null;
    currentCommand = null;
    batchRepository = null;

    OnBatchStart = null;
    OnBatchEnd = null;
    OnBatchInterrupt = null;

    OnProgramEnd = null;
    OnProgramInterrupt = null;
  }

  private void ExecuteCommand(BaseCommandsBatch batch, BaseCommand command) {
    if (command != null) {
      // The first executed command of the batch sends the start notification, once per batch.
      if (!currentBatchStarted) {
        currentBatchStarted = true;
        NotifyBatchStart(currentBatch.ID, currentBatch.UID);
        currentBatch.EventStart();
      }
      batch.PreUpdateParameters(CurrentCommandIndex, CurrentCommandID);
      // Set before Execute because a command may call CommandEnd synchronously inside Execute, and
      // CommandEnd clears the flag; setting it afterward would leave it true with no command
      // running.
      currentCommandExecuted = true;
      command.Execute(this.CommandEnd);
    }
  }

  private void ExecuteNextCommand() {
    // Refuses to advance while a command is still set, which is why CommandEnd and
    // InterruptCurrentCommand clear currentCommand first.
    if (!IsProcessingCommand() && currentBatch != null) {
      currentCommandExecuted = false;
      bool next = true;
      bool batchEnd = false;
      // Skips disabled commands: with [A enabled, B disabled, C enabled] and index 0, the loop
      // passes index 1 and stops on C at index 2. Running past the last entry marks the batch as
      // finished.
      while (next) {
        currentCommand = null;
        currentCommandIndex++;
        if (currentCommandIndex < CurrentBatchCommandCount) {
          currentCommand = currentBatch.commands[currentCommandIndex];
          next = !currentCommand.Enabled;
        }
        else {
          next = false;
          batchEnd = true;
        }
      }

      if (!batchEnd) {
        switch (currentCommand.execOption) {
          case CommandScheduler.ExecuteOptions.Sync:
            ExecuteCommand(currentBatch, currentCommand);
            break;
          case CommandScheduler.ExecuteOptions.Update:
            enabled = true;
            break;
        }
      }
      else {
        // Loads the next buffered batch, or clears currentBatch and reports program end when none
        // is left; the recursive call then starts its first command and stops at the guard once
        // currentBatch is null.
        SelectNextBatch();
        ExecuteNextCommand();
      }
    }
  }

  private void CommandEnd() {
    // Parameters are post-updated and the command is reset before the end check, so a batch's end
    // event follows the cleanup of its last command.
    currentBatch.PostUpdateParameters(CurrentCommandIndex, CurrentCommandID);
    currentCommand.Reset();
    // The end notification fires only when the last enabled command in the list completes.
    if (IsLastEnabledCommand()) {
      NotifyBatchEnd(currentBatch.batchID, currentBatch.UID);
      currentBatch.EventEnd();
    }
    // Clearing currentCommand is what lets ExecuteNextCommand get past its guard.
    currentCommand = null;
    currentCommandExecuted = false;

    ExecuteNextCommand();
  }

  /// <summary>
  /// Returns true when no enabled command follows the current index, including when the current
  /// command is the final entry.
  /// </summary>
  private bool IsLastEnabledCommand() {
    for (int i = currentCommandIndex + 1; i < CurrentBatchCommandCount; ++i) {
      if (currentBatch.commands[i].Enabled) {
        return false;
      }
    }
    return true;
  }

  private void InterruptedCallback() {
  }

  private void InterruptCurrentCommand() {
    if (currentCommand != null) {
      // Only a command already given Execute is interrupted; one still waiting for its frames is
      // simply dropped.
      if (currentCommandExecuted) {
        currentCommand.Interrupt(InterruptedCallback);
      }
    }
    currentCommand = null;
    currentCommandExecuted = false;
  }

  private void SelectNextBatch() {
    if (!IsProcessingCommand() && BufferCount > 0) {
      currentBatch = buffer[0];
      buffer.RemoveAt(0);
      // Set to -1 so that the first increment in ExecuteNextCommand lands on index 0.
      currentCommandIndex = -1;
      currentCommandExecuted = false;
      currentBatchStarted = false;
    }
    else {
      // Reached both when the buffer is empty and when a command is still in progress; in either
      // case no batch is current and program end is reported.
      currentBatch = null;
      NotifyProgramEnd(CurrentProgramId);
    }
  }

  /* -----[ PUBLIC INTERFACE ] -----------*/

  public void SetProgramID(int programId) {
    CurrentProgramId = programId;
  }

  public bool IsProcessingCommand() {
    return currentCommand != null;
  }

  /// <summary>
  /// Null batches are ignored. With autoPrioritySort, each batch's index is first set to its
  /// current queue position, and the negated CompareTo then orders the buffer from highest to
  /// lowest as CompareTo ranks them.
  /// </summary>
  public void PushCommandsBatch(BaseCommandsBatch batch, bool autoPrioritySort = false) {
    if (batch != null) {
      buffer.Add(batch);

      if (autoPrioritySort) {
        for (int i = 0; i < buffer.Count; ++i) {
          buffer[i].index = i;
        }
        buffer.Sort((a, b) => { return -1 * a.CompareTo(b); });
      }
    }
  }

  public void PushCommandsBatch(string selectedCommandsBatch, bool interrupt = false) {
  }

  /// <summary>
  /// Does nothing while a command is in progress; with an empty buffer it only reports program end.
  /// </summary>
  public void StartCommandsBatch() {
    if (!IsProcessingCommand()) {
      SelectNextBatch();
      if (currentBatch != null) {
        ExecuteNextCommand();
      }
    }
  }

  /// <summary>
  /// Stops any frame wait, interrupts the current command, reports the interruption for the current
  /// batch and moves to the next buffered batch. When interruptBatchProcessing is true, that batch
  /// is selected but none of its commands is run.
  /// </summary>
  public void FlushCurrentBatch(bool interruptBatchProcessing) {
    enabled = false;
    InterruptCurrentCommand();

    NotifyBatchInterrupt(currentBatch.ID, currentBatch.UID);
    currentBatch.EventInterrupt();

    NotifyProgramInterrupt(CurrentProgramId, currentBatch.ID, currentBatch.UID);
    SelectNextBatch();

    if (!interruptBatchProcessing) {
      ExecuteNextCommand();
    }
  }

  /// <summary>
  /// Drops the current command, the current batch and every buffered batch without raising any
  /// event.
  /// </summary>
  public void FlushBuffer() {
    enabled = false;
    InterruptCurrentCommand();
    currentBatch = null;
    currentCommand = null;
    buffer.Clear();
  }

  public BaseCommandsBatch GetCommandsBatch(StaticConf.BatchID batchID) {
    return batchRepository.GetCommandsBatch(batchID);
  }

  /// <summary>
  /// Each Notify helper raises its event only when it has subscribers.
  /// </summary>
  private void NotifyBatchStart(StaticConf.BatchID batchId, int batchUid) {
    if (OnBatchStart != null) {
      OnBatchStart(batchId, batchUid);
    }
  }

  private void NotifyBatchEnd(StaticConf.BatchID batchId, int batchUid) {
    if (OnBatchEnd != null) {
      OnBatchEnd(batchId, batchUid);
    }
  }

  private void NotifyBatchInterrupt(StaticConf.BatchID batchId, int batchUid) {
    if (OnBatchInterrupt != null) {
      OnBatchInterrupt(batchId, batchUid);
    }
  }

  private void NotifyProgramEnd(int programId) {
    if (OnProgramEnd != null) {
      OnProgramEnd(programId);
    }
  }

  private void NotifyProgramInterrupt(int programId, StaticConf.BatchID batchId, int batchUid) {
    if (OnProgramInterrupt != null) {
      OnProgramInterrupt(programId, batchId, batchUid);
    }
  }
}
