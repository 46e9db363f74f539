/*
 * Runs a list of command batches one after another on a shared CommandScheduler. Add stores a
 * batch factory and optional per-batch start, end and interrupt callbacks in four parallel lists.
 * ExecuteNextBatch advances index, builds the batch, hooks its events, and then pushes and starts
 * it on the scheduler. The chain never advances by itself when a batch ends; the next
 * ExecuteNextBatch call has to come from outside, for example from an end callback. When the last
 * batch ends, OnProgramEnd reports the chain's id, and calling past the end raises OnChainEnd.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CommandSchedulerUtils{

    /**
        HELP
        Un catena batch è una catena di commands batch che si eseguono concatenamente, ognuno al termine del precedente.
        Il NextBatch può essere attivato manualmente nel caso sia passato in callback 
        dall'attuale Batch qualora bisogna aspettare dei processi esterni (Animazioni, interazioni sul canvas, ecc)
    **/
    public class BatchAutoChain {

        private System.Action endCallback;
        private CommandScheduler scheduler;

        private int id; //ID che identifica il programma, quando arriva tutto in coda ritorna l'id tramite OnProgramEnd

        /// <summary>
        /// These four lists are parallel: entry i of each belongs to the i-th added batch, and the
        /// event handlers read them at the current index.
        /// </summary>
        private List<System.Func<BaseCommandsBatch>> batchInitFunction = new List<System.Func<BaseCommandsBatch>>();
        private List<System.Action<StaticConf.BatchID, int>> onBatchStartCallback = new List<System.Action<StaticConf.BatchID, int>>();
        private List<System.Action<StaticConf.BatchID, int>> onBatchEndCallback = new List<System.Action<StaticConf.BatchID, int>>();
        private List<System.Action<StaticConf.BatchID, int>> onBatchInterruptCallback = new List<System.Action<StaticConf.BatchID, int>>();

        /// <summary>
        /// -1 means nothing has run yet; ExecuteNextBatch increments before reading, so the first
        /// call runs entry 0.
        /// </summary>
        private int index = -1;

        public BatchAutoChain(int id, CommandScheduler cmdScheduler){ this.id = id; scheduler = cmdScheduler; }

        ~BatchAutoChain(){ scheduler = null; batchInitFunction.Clear(); batchInitFunction = null; onBatchStartCallback = null; onBatchEndCallback = null; onBatchInterruptCallback = null; }

        //EVENTI (SIGNALS)
        public event System.Action<StaticConf.BatchID, int> OnBatchStart;
        public event System.Action<StaticConf.BatchID, int> OnBatchEnd;
        public event System.Action<StaticConf.BatchID, int> OnBatchInterrupt;
        public event System.Action OnChainEnd;
        public event System.Action<int> OnProgramEnd;
        public event System.Action<int, StaticConf.BatchID, int> OnProgramInterrupt;

        //QUERIES
        public int ID{ get{ return id; } }
        public int CurrentIndex{ get{ return index; } }
        public int BatchCount{ get{ return batchInitFunction.Count; } }
        /// <summary>
        /// Counts the batches after the current one. With 3 batches it gives 3 at index -1, 1 at
        /// index 1 and 0 at index 2, and it never drops below 0.
        /// </summary>
        public int RemainingBatch{ get{ return Mathf.Max(0, batchInitFunction.Count-1 - index); } }

        //METHODS
        public void Add(System.Func<BaseCommandsBatch> setupBatchFunction)
        {
            Add(setupBatchFunction, null, null, null);
        }

        public void Add(System.Func<BaseCommandsBatch> setupBatchFunction, System.Action<StaticConf.BatchID, int> onBatchStart, System.Action<StaticConf.BatchID, int> onBatchEnd, System.Action<StaticConf.BatchID, int> onBatchInterrupt)
        {
            batchInitFunction.Add(setupBatchFunction);
            onBatchStartCallback.Add(onBatchStart);
            onBatchEndCallback.Add(onBatchEnd);
            onBatchInterruptCallback.Add(onBatchInterrupt);
        }

        public void ExecuteNextBatch()
        {
            // The pre-increment also moves index past the end, so every call after the last batch
            // raises OnChainEnd again until ResetChain or CleanChain sets index back to -1.
            if(++index < batchInitFunction.Count)
            {
                var batchCreate = batchInitFunction[index];
                // A null factory pushes nothing and triggers nothing, so the chain waits at that
                // entry until ExecuteNextBatch is called again.
                if(batchCreate != null)
                {
                    var newBatch = batchCreate();
                    newBatch.OnStart += OnSingleBatchStart;
                    newBatch.OnEnd += OnSingleBatchEnd;
                    newBatch.OnInterrupt += OnSingleBatchInterrupt;

                    scheduler.PushCommandsBatch(newBatch, false);
                    scheduler.StartCommandsBatch();
                }
            }
            else
            {
                if(OnChainEnd != null)
                    OnChainEnd();
            }
        }

        private void OnSingleBatchStart(StaticConf.BatchID batchID, int batchUID)
        {
            // Each handler finds the batch through the scheduler by its BatchID and unsubscribes
            // itself, so that batch does not call it again.
            scheduler.GetCommandsBatch(batchID).OnStart -= OnSingleBatchStart;

            if(onBatchStartCallback[index] != null)
                onBatchStartCallback[index](batchID, batchUID);

            if(OnBatchStart != null)
                OnBatchStart(batchID, batchUID);
        }

        private void OnSingleBatchEnd(StaticConf.BatchID batchID, int batchUID)
        {
            scheduler.GetCommandsBatch(batchID).OnEnd -= OnSingleBatchEnd;
            // Read before any callback runs, because a callback may call ExecuteNextBatch, which
            // moves index and would change RemainingBatch.
            bool isLastBatch = RemainingBatch == 0;

            if(onBatchEndCallback[index] != null)
                onBatchEndCallback[index](batchID, batchUID);
                
            if(OnBatchEnd != null)
                OnBatchEnd(batchID, batchUID);

            // Fires only for the final batch. Earlier batch ends reach only the per-batch callback
            // and OnBatchEnd.
            if(OnProgramEnd != null)
            {
                //Chiamato solo all'ultimo elemento
                if(isLastBatch)
                    OnProgramEnd(id);
            }
        }

        private void OnSingleBatchInterrupt(StaticConf.BatchID batchID, int batchUID)
        {
            scheduler.GetCommandsBatch(batchID).OnInterrupt -= OnSingleBatchInterrupt;

            if(onBatchInterruptCallback[index] != null)
                onBatchInterruptCallback[index](batchID, batchUID);

            if(OnBatchInterrupt != null)
                OnBatchInterrupt(batchID, batchUID);

            // Unlike OnProgramEnd, this fires for an interrupt of any batch, passing the chain id
            // along with the batch.
            if(OnProgramInterrupt != null)
                OnProgramInterrupt(id, batchID, batchUID);
        }

        /// <summary>
        /// Rewinds only the position; the batches and events are kept, so the same chain can run
        /// again from entry 0.
        /// </summary>
        public void ResetChain()
        {
            index = -1;
        }

        /// <summary>
        /// OnProgramEnd and OnProgramInterrupt stay subscribed.
        /// </summary>
        public void CleanEvents()
        {
            OnBatchStart = null;
            OnBatchEnd = null;
            OnBatchInterrupt = null;
            OnChainEnd = null;
        }

        /// <summary>
        /// Clears all four lists together so they stay parallel; event subscriptions are kept.
        /// </summary>
        public void CleanChain()
        {
            batchInitFunction.Clear();
            onBatchStartCallback.Clear();
            onBatchEndCallback.Clear();
            onBatchInterruptCallback.Clear();

            index = -1;
        }
    }
}
