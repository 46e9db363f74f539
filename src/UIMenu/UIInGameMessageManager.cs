/*
 * Routes incoming messages to a fixed set of message widgets and queues any that can't be shown
 * yet. The simulator observer keeps the current match time, which ShowMessage turns into the time
 * text. A message is shown at once only when some widget is inactive and none is animating. In
 * that case the existing widgets are first shifted by AdjustPostion, and the first inactive widget
 * takes the new message. Otherwise the message is queued, and each widget's availability callback
 * sends the next queued one through ShowMessage again. Initialize must run first, since it wires
 * the callbacks and creates the queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using MatchSimulator;

namespace UIMenu
{
    public class UIInGameMessageManager : MonoBehaviour, IObserver<Simulator>
    {
        #region serializable fields

        [SerializeField]
        private InGameMessageInterface[] inGameMessages;
        [SerializeField]
        private Transform[] messageFinalTranf;

        #endregion
        public AllMessageAnimationFinished OnAllMessageAnimationFinished;

        private int messageTime;

        /// <summary>
        /// Queued message; no time is stored, so a dequeued message takes the match time current
        /// when it is shown.
        /// </summary>
        private struct imessage
        {
            public string info;
            public string val;
			public string imessageAnimKey;
            public bool isRecord;
        }

        private Queue<imessage> messageQueue;

        /// <summary>
        /// Counts widgets started here and not yet finished exiting; OnAllMessageAnimationFinished
        /// fires only when both this count and the queue reach zero.
        /// </summary>
        private int numMessageVisible = 0;

        #region IObserver<Simulator> implementation

        void IObserver<Simulator>.OnCompleted()
        {
        }

        void IObserver<Simulator>.OnError(Exception error)
        {
        }

        void IObserver<Simulator>.OnNext(Simulator simulator)
        {
            // The cast throws if MatchData isn't SimulatorMatchData; the int cast drops the
            // fraction.
            SimulatorMatchData data = (SimulatorMatchData)simulator.MatchData;
            messageTime = (int)data.MatchTime;
        }

        #endregion

        #region unity stuff

        private void Awake()
        {
            enabled = false;
        }
        public delegate void AllMessageAnimationFinished();

        #endregion

        #region public methods
        public void Initialize()
        {
            for (int i = 0; i < inGameMessages.Length; i++)
            {
                inGameMessages[i].onMessageIsAvailable = MessageCallback;
                inGameMessages[i].onAnimationExitFinished = MessageAnimationFinished;
            }
            messageQueue = new Queue<imessage>();
        }

        public void ShowMessage(string info, string val, string messageAnimKey, bool isRecord)
        {
            // Zero means no time: 0 gives an empty string, while 37 gives "37".
            string time = messageTime == 0 ? string.Empty : messageTime.ToString();
            ShowMessageAction(info, val, time, messageAnimKey, isRecord);
        }

        #endregion

        #region private methods

        private void ShowMessageAction(string info, string val, string msgTime, string messageAnimKey, bool isRecord)
        {
            // Both paths that can't show now enqueue the same message, so a full set of active
            // widgets and an animating widget are handled alike.
            if (CheckMessageAvailability())
            {
                if (CheckCanShowMessage())
                {
                    // AdjustPostion runs before the new widget is marked active, so the new
                    // message is not shifted.
                    AdjustMessages();
                    ShowCurrentMessage(info, val, msgTime, messageAnimKey, isRecord);
                }
                else
                {
                    imessage message;
                    message.info = info;
                    message.val = val;
					message.imessageAnimKey = messageAnimKey;
                    message.isRecord = isRecord;
                    EnqueueMessage(message);
                }
            }
            else
            {
                imessage message;
                message.info = info;
                message.val = val;
                message.isRecord = isRecord;
		        message.imessageAnimKey = messageAnimKey;
                EnqueueMessage(message);
            }
        }

        private void AdjustMessages()
        {
            for (int i = 0; i < inGameMessages.Length; i++)
            {
                inGameMessages[i].AdjustPostion();
            }
        }

        private void ShowCurrentMessage(string info, string val, string msgTime, string messageAnimKey, bool isRecord)
        {
            // Picks the first inactive widget in array order.
            for (int i = 0; i < inGameMessages.Length; i++)
            {
                InGameMessageInterface currentMessage = inGameMessages[i];
                if (!currentMessage.GetIsActive())
                {
                    numMessageVisible++;
                    currentMessage.SetRecord(isRecord);
                    currentMessage.ShowMessage(info, val, msgTime, messageAnimKey);
                    break;
                }
            }
        }

        private bool CheckCanShowMessage()
        {
            for (int i = 0; i < inGameMessages.Length; i++)
            {
                InGameMessageInterface currentMessage = inGameMessages[i];
                if (currentMessage.IsAnimating) return false;
            }
            return true;
        }

        private bool CheckMessageAvailability()
        {
            for (int i = 0; i < inGameMessages.Length; i++)
            {
                InGameMessageInterface currentMessage = inGameMessages[i];
                if (!currentMessage.GetIsActive()) return true;

            }
            return false;
        }

        /// <summary>
        /// Each widget calls this when its enter animation finishes and again when it hides, so one
        /// widget can release up to two queued messages; each goes back through ShowMessage and may
        /// be queued again at the back.
        /// </summary>
        public void MessageCallback()
        {
            if (messageQueue.Count > 0)
            {
                imessage message = messageQueue.Dequeue();
                ShowMessage(message.info, message.val, message.imessageAnimKey, message.isRecord);
            }
        }

        public void HideAllMessages()
        {
            for (int i = 0; i < inGameMessages.Length; i++)
            {
                InGameMessageInterface currentMessage = inGameMessages[i];
                // HideMessages resets without firing the callbacks, so nothing is dequeued while
                // hiding; the queue is then dropped.
                currentMessage.HideMessages();
            }
            messageQueue.Clear();
        }

        public int GetMessageQueueLength()
        {
            return messageQueue.Count;
        }

		private void EnqueueMessage(imessage msg){
			messageQueue.Enqueue(msg);
		}

        private void MessageAnimationFinished()
        {
            numMessageVisible--;
            // Example: showing two widgets makes the count 2; after both exit with an empty queue,
            // it reaches 0 and the finish event fires.
            if (numMessageVisible == 0 && messageQueue.Count == 0)
            {
                if (OnAllMessageAnimationFinished != null)
                {
                    OnAllMessageAnimationFinished();
                    // Widgets are reset only when a listener is assigned; with none, they stay
                    // active.
                    RestAllMessages();
                }
            }
        }

        public void SetShowTimeValue(float timeVal)
        {
            for (int i = 0; i < inGameMessages.Length; i++)
            {
                InGameMessageInterface currentMessage = inGameMessages[i];
                currentMessage.SetShowTime(timeVal);
            }
        }

        public void SetMessagePos()
        {
            // Int Range excludes the maximum, so with 3 transforms the start index is 0 or 1,
            // never 2; the widgets then take consecutive transforms, wrapping around.
            int random = UnityEngine.Random.Range(0, messageFinalTranf.Length - 1);

            for (int i = 0; i < inGameMessages.Length; i++)
            {
                InGameMessageInterface currentMessage = inGameMessages[i];
                currentMessage.SetFinalTransform(messageFinalTranf[random]);
                random = (random + 1) % messageFinalTranf.Length;
            }
        }

        private void RestAllMessages()
        {
            for (int i = 0; i < inGameMessages.Length; i++)
            {
                inGameMessages[i].ResetMessage();
            }
        }

        #endregion

        void OnDestroy()
        {
            // Throws if Initialize never ran, since the queue would then be null.
            messageQueue.Clear();
            messageQueue = null;
        }

        public void SetColors(Color newCol)
        {
            for (int i = 0; i < inGameMessages.Length; i++)
            {
                InGameMessageInterface currentMessage = inGameMessages[i];
                currentMessage.SetMessageColor(newCol);
            }
        }
        
    }
}
