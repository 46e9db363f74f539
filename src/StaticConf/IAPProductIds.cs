/*
 * In-app purchase product ids; infinite credits uses the all-lowercase "infinitecredits".
 */
namespace StaticConf {
    public static class IAPProductIds {
        public const string infiniteCredits = "infinitecredits";
    }
}
