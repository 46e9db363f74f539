/*
 * Single or multiple extractor type; SingleExtractor is the default.
 */
namespace LifeEvents {
	public enum ExtractorType { SingleExtractor, MultiExtractor }
}
