/*
 * Generic base for configurators. It holds the raw input and the formatted result and exposes both
 * read-only. Loading, parsing and unloading are left to subclasses, whose constructors call them
 * after this constructor has run.
 */
namespace MatchSimulator
{
	public abstract class Configurator<TRawData, TFormattedData> : BaseConfigurator where TFormattedData:class, new()
	{
		protected TRawData rawData;
		protected TFormattedData formattedData;

		public abstract bool Load(string filename, ref TRawData rawData);

		public abstract void Unload();

		public abstract void Parse(ref TRawData rawData, ref TFormattedData formattedData);

		public Configurator(int id)
		{
			this.id			= id;
			rawData			= default(TRawData);
			// Allocated here so the result is never null, even when loading fails.
			formattedData	= new TFormattedData();
		}

		public TRawData RawData
		{
			get
			{
				return rawData;
			}
		}

		public TFormattedData FormattedData
		{
			get
			{
				return formattedData;
			}
		}
	}
}
