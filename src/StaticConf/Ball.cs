/*
 * Holds texture names for the ball and picks a random diffuse texture from the eight numbered
 * types.
 */
using System;
using UnityEngine;

namespace StaticConf {
	public static class Ball {
        public static class BallType
        {
            public const string Type1 = "Ball_Diff";
            public const string Type2 = "Ball_Diff_02";
            public const string Type3 = "Ball_Diff_03";
			public const string Type4 = "Ball_Diff_04";
			public const string Type5 = "Ball_Diff_05";
			public const string Type6 = "Ball_Diff_06";
			public const string Type7 = "Ball_Diff_07";
			public const string Type8 = "Ball_Diff_08";
            public const string Dirt = "Ball_Diff_dirt";

            /// <summary>
            /// Random.Range with int arguments excludes the upper bound, so the index runs from 0
            /// to 7. Dirt is never returned.
            /// </summary>
            public static string RandomType {
                get {
                    string[] types = {Type1, Type2, Type3, Type4, Type5, Type6, Type7, Type8};
                    return types[UnityEngine.Random.Range(0,types.Length)];
                }
            }
        }
		
		public const string BallObjectSpaceTextureName = "Ball_Norm_objSpace";
		public const string BallTangentSpaceTextureName = "Ball_Norm";
		public const string BallLookupLightTextureName = "Ball_lookup_BRDFTex";
	}
}
