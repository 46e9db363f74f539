/*
 * Abstract builder that turns a BaseConfigurator into a T1; subclasses cast the argument to their
 * own configurator type.
 */
namespace MatchSimulator
{
	public abstract class Builder<T1> where T1:class
	{
		public abstract T1 Build(BaseConfigurator configurator);
	}
}
