/*
 * Runs one HTTP request as a coroutine on a given CoroutineJobRunner, retrying failed attempts
 * with growing pauses and racing against an optional timeout job. Start wires the runner and both
 * jobs to handlers. Each ending (completion, a kill from Cancel or the timeout, or the runner
 * being destroyed) goes through Dispose, which detaches the handlers and stops the timeout job,
 * and then raises the instance event followed by the static one. When the request job completes,
 * the WWW from the last attempt becomes the response data.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using SELDANIA;
using HTTPLib.Utils;

namespace HTTPLib
{
    public class HttpsRequest
    {
        // Public Events
        public event System.Action<HttpsRequest> OnCompleted;
        public event System.Action<HttpsRequest> OnCanceled;

        // Static Events
        //These events are always called
        public static event System.Action<HttpsRequest> OnGlobalCompleted;
        /// <summary>
        /// Raised after the instance event of the same kind.
        /// </summary>
        public static event System.Action<HttpsRequest> OnGlobalCanceled;

        //Local variables
        private HttpsRequestData requestData;
        private HttpsResponseData responseData;

        private CoroutineJobRunner coroutineJobRunner;
        private CoroutineJob requestJob;
        private CoroutineJob timeoutJob;
        /// <summary>
        /// Holds the WWW from the latest attempt; it stays null if the network was never available,
        /// which leaves ResponseData null.
        /// </summary>
        private WWW www;

        //Constructors
        public HttpsRequest(HttpsRequestData reqData)
        {
            requestData = reqData;
        }

        public HttpsRequest(string url)
        {
            requestData = new HttpsRequestData();
            requestData.Url = url;
        }

        public HttpsRequest()
        {
            requestData = new HttpsRequestData();
        }

        public void Start(CoroutineJobRunner jobRunner)
        {
            // Guards against a second start: requestJob is never cleared, so later calls do
            // nothing, even after the request has ended.
            if (requestJob == null)
            {
                coroutineJobRunner = jobRunner;
                coroutineJobRunner.OnDestroyed += HandleOnJobRunnerDestroyed;

                requestJob = new CoroutineJob(RunRequest());
                requestJob.OnJobCompleted += HandleOnRunRequestCompleted;
                requestJob.OnJobKilled += HandleOnRunRequestKilled;
                requestJob.Start(coroutineJobRunner);

                // A Timeout of zero starts no timeout job, so the request runs until its attempts
                // are used up.
                if (requestData.Timeout > 0f)
                {
                    timeoutJob = new CoroutineJob(RunTimeout());
                    timeoutJob.OnJobCompleted += HandleOnRunTimeoutCompleted;
                    timeoutJob.Start(coroutineJobRunner);
                }
            }
        }

        public void Cancel()
        {
            if (requestJob != null && requestJob.Running)
            {
                requestJob.Kill();
            }
        }

        #region Private Methods
        // Coroutines
        IEnumerator RunRequest()
        {
            // Retry counts total attempts, not extra tries: the do-while runs once even when Retry
            // is zero, and the default of 1 means a single attempt.
            int retry = requestData.Retry;

            www = null;
            responseData = null;
            do
            {
                retry--;
                // With no network the attempt is skipped, but it still counts and is still
                // followed by a wait.
                if (NetworkAvailable)
                {
                    www = Requests.Build(requestData);
                    yield return www;

                    if (string.IsNullOrEmpty(www.error))
                    {
                        break; // request success
                    }
                }

                if (retry > 0)
                {
                    // The pause grows with each failure: with Retry 3 and RetryWaitTime 1, the
                    // waits after the first and second failures are 1 and 2 seconds, and no wait
                    // follows the last attempt.
                    yield return new WaitForSeconds(requestData.RetryWaitTime * (requestData.Retry - retry));
                }
            } while (retry > 0);
        }

        IEnumerator RunTimeout()
        {
            yield return new WaitForSeconds(requestData.Timeout);
        }

        void HandleOnRunRequestCompleted()
        {
            if (www != null)
            {
                responseData = new HttpsResponseData(www);
            }

            // Dispose runs before the events are raised, so the timeout job is already stopped and
            // can't cancel a request that has finished.
            Dispose();
            RaiseEvent(OnCompleted, this);
            RaiseEvent(OnGlobalCompleted, this);
        }

        void HandleOnRunRequestKilled()
        {
            Dispose();
            RaiseEvent(OnCanceled, this);
            RaiseEvent(OnGlobalCanceled, this);
        }

        void HandleOnJobRunnerDestroyed(string runnerId)
        {
            Dispose();
            RaiseEvent(OnCanceled, this);
            RaiseEvent(OnGlobalCanceled, this);
        }

        void HandleOnRunTimeoutCompleted()
        {
            // A timeout ends the request through Cancel, so a timed-out request reports
            // OnCanceled, not OnCompleted.
            Cancel();
        }

        void Dispose()
        {
            coroutineJobRunner.OnDestroyed -= HandleOnJobRunnerDestroyed;
            requestJob.OnJobCompleted -= HandleOnRunRequestCompleted;
            requestJob.OnJobKilled -= HandleOnRunRequestKilled;

            if (timeoutJob != null)
            {
                // The handler is detached first, so stopping the timeout job never reaches Cancel.
                timeoutJob.OnJobCompleted -= HandleOnRunTimeoutCompleted;
                timeoutJob.Kill();
            }
            coroutineJobRunner = null;
        }

        static void RaiseEvent(System.Action<HttpsRequest> actionEvent, HttpsRequest request)
        {
            if (actionEvent != null)
            {
                actionEvent(request);
            }
        }
        #endregion

        #region Properties
        public HttpsRequestData RequestData
        {
            get { return this.requestData; }
        }

        public HttpsResponseData ResponseData
        {
            get { return this.responseData; }
        }

        public bool HasResponse
        {
            get { return this.responseData != null; }
        }

        public static bool NetworkAvailable
        {
            get { return LanNetworkAvailable || MobileNetworkAvailable; }
        }

        public static bool LanNetworkAvailable
        {
            get { return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static bool MobileNetworkAvailable
        {
            get { return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork; }
        }
        #endregion
    }
}
