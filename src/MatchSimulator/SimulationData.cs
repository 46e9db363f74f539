/*
 * Carries one simulation step between the simulator and its actors: the signature that Actor
 * compares with its bound UID, counters, and the request and response pair fixed at construction.
 */
using UnityEngine;

namespace MatchSimulator
{
public sealed class SimulationData  {
	
	public int simulatorSignature;
	public int simulationUID;
    public int simulationNumber;
	
	public SimulationData(BaseRequestData requestData, BaseResponseData responseData) {
		RequestData     = requestData;
		ResponseData    = responseData;
	}
	
	public BaseRequestData RequestData {
		get;
		private set;
	}
	
	public BaseResponseData ResponseData {
		get;
		private set;
	}

	/// <summary>
	/// Zeroes the signature and number but leaves simulationUID; afterwards only actors bound to
	/// simulator UID 0 accept this object.
	/// </summary>
	public void Reset() {
        
        simulatorSignature  = 0;
        simulationNumber    = 0;
        RequestData.Reset();
		ResponseData.Reset();
	}
}
}
