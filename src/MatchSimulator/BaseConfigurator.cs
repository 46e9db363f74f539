/*
 * Gives configurators a read-only ID that subclasses set through the protected field.
 */
namespace MatchSimulator
{
public abstract class BaseConfigurator {

	protected int id;

	protected BaseConfigurator() {}
	
	public int ID {
		get { return id; }
	}
}
}
