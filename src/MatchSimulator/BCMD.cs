/*
 * Command base types: Execute takes a property bag and returns an object, and BaseCmd<T> keeps the
 * receiver it acts on.
 */
using UnityEngine;

namespace MatchSimulator
{
public abstract class BCMD {
	public abstract object Execute(CmdProps props);
}

public abstract class BaseCmd<T> : BCMD {
	
	protected T receiver;
	
	public BaseCmd(T recv) {
		receiver = recv;
	}
}
}
