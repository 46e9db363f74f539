/*
 * Holds the names of player prefabs, textures, masks and presets, and converts player height
 * between centimeters, model scale and a 0 to 1 slider value. Model scale is limited to 0.97 to
 * 1.03 of a 180 cm base, so heights run from about 175 to 185 cm. Each conversion clamps its
 * result into the valid range, so input that is out of range saturates instead of failing.
 */
using System;
using UnityEngine;

namespace StaticConf {
    public static class Player 
    {
		public const string HairSetPrefabFolder = "Players/";
		public const string HairSetPrefabName = "PlayerHairPresets";
		public const string SkinMeshSetPrefabName = "PlayerMeshPresets";
		
		public const string SkinObjectSpaceTextureName = "Skin_n";
		public const string SkinTangentSpaceTextureName = "Skin_og_n";
		public const string SkinLookupLightTextureName = "skin_lookup";
		
		public const string ShirtObjectSpaceTextureName = "Body_N_OBJ";
		public const string ShirtLookupLightTextureName = "body_lookup";
		
		public const string ShoesObjectSpaceTextureName = "shoe_n";
		public const string ShoesLookupLightTextureName = "shoes_lookup";

        /// <summary>
        /// The team and opponent color maps use the same texture name.
        /// </summary>
        public const string AtlasTeamColorMapTextureName = "Atlas_d";
        public const string AtlasOpponentColorMapTextureName = "Atlas_d";
        public const string AtlasTangentSpaceTextureName = "Atlas_n";
        public const string AtlasLookupLightTextureName = "atlas_lookup";

        public static class HairType
        {
            public const string None = "none";
            public const string Medium = "default";
            public const string Fair = "style_01";
            public const string Curly = "style_02";
            public const string Mullet = "style_03";
            public const string Short = "style_04";
            public const string Spiky = "style_05";
        }

        public static class ShirtMaskName
		{
            public const string Cross = "croce";
            public const string ThinMesh = "maglie_finissime";
            public const string Half = "meta";
            public const string Square = "quadrati_grossi";
            public const string CentralVLine = "riga_centrale";
            public const string CentralHLine = "riga_grande_orizz";
            public const string ThinStripes = "rigato_fine";
            public const string HorizontalStripes = "righe_orizzontali";
            public const string LargeStripes = "righe_grosse";
            public const string Sleeves = "solo_maniche";
            public const string Plain = "tinta_unita";
        }

        public static class ShoesMaskName
        {
            public const string Model1 = "model_shoes_1";
            public const string Model2 = "model_shoes_2";
            public const string Model3 = "model_shoes_3";
            public const string Model4 = "model_shoes_4";
            public const string Model5 = "model_shoes_5";
        }


        public static class SkinType
        {
            public const string Type1 = "Skin_type1_d";
            public const string Type2 = "Skin_type2_d";
            public const string Type3 = "Skin_type3_d";
            public const string Type4 = "Skin_type4_d";
            public const string GoalkeeperType1 = "Skin_goalkeeper_type1_d";
        }

		/// <summary>
		/// The group ids are static but not const or readonly, so they can be reassigned at
		/// runtime.
		/// </summary>
		public static class Blendshapes {
			public static class Head {
				public static class GroupIds {
					public static string Eye = "Eye";
					public static string Jaw = "Jaw";
					public static string Nose = "Nose";
				}
			}
		}

        public static class GoalkeeperShirts {
            public const string TangentSpaceTextureName = "Atlas_gol_team_n";
            public const string LookupLightTextureName = "atlas_lookup";

            public static class ShirtType {
                public const string Type1 = "Atlas_gol_team_d";
            }
        }

        public const float HeightBaseCentimeters = 180.0f;
        public const float HeightMinVScale = 0.97f;
        public const float HeightMaxVScale = 1.03f;

        /// <summary>
        /// Goes from the slider value to model scale, then to centimeters; 0.5 gives 1.0 and then
        /// 180.
        /// </summary>
        public static int HeightNormalizedScaleToCentimeters(float normalizedScale)
        {
            return HeightModelScaleToCentimeters(HeightNormalizedScaleToModelScale(normalizedScale));
        }

        /// <summary>
        /// There is no clamp here, so the caller must pass a scale that is already valid. 0.97
        /// gives 174.6, which rounds to 175.
        /// </summary>
        public static int HeightModelScaleToCentimeters(float modelScale)
        {
            return Mathf.RoundToInt(HeightBaseCentimeters * modelScale);
        }

        public static float HeightModelScaleToNormalizedScale(float modelScale)
        {
            float normalizedScale;

            float vScale = Mathf.Clamp(modelScale, HeightMinVScale, HeightMaxVScale);
            // Half the scale range, 0.03; each half of the slider covers this much scale.
            float singleFragmentScale = (HeightMaxVScale - HeightMinVScale) / 2.0f;

            // At 1.0 and above, the value maps onto 0.5 to 1, for example 1.015 gives 1 - 0.5 *
            // (0.015 / 0.03) = 0.75. Below 1.0 it maps onto 0 to 0.5, for example 0.985 gives
            // 0.25. Both halves have the same slope, so together they form the inverse of the
            // linear mapping in HeightNormalizedScaleToModelScale.
            if (vScale >= 1.0f)
                normalizedScale = 1f - 0.5f * ((HeightMaxVScale - vScale)/singleFragmentScale);
            else
                normalizedScale = 0.5f * ((vScale - HeightMinVScale) / singleFragmentScale);

            return Mathf.Clamp01(normalizedScale);
        }

        /// <summary>
        /// Linear: 0 maps to 0.97, 0.5 to 1.0 and 1 to 1.03. Slider values outside 0 to 1 are
        /// clamped through the scale.
        /// </summary>
        public static float HeightNormalizedScaleToModelScale(float normalizedScale)
        {
            return Mathf.Clamp(HeightMinVScale + (HeightMaxVScale - HeightMinVScale) * normalizedScale, HeightMinVScale, HeightMaxVScale);
        }

        /// <summary>
        /// For example, 190 cm gives 1.056, which is clamped to 1.03.
        /// </summary>
        public static float HeightCentimetersToModelScale(float centimeters)
        {
            return Mathf.Clamp(centimeters / HeightBaseCentimeters, HeightMinVScale, HeightMaxVScale);
        }

        /// <summary>
        /// For example, 170 cm gives scale 0.944, which is clamped to 0.97 and gives a slider value
        /// of 0.
        /// </summary>
        public static float HeightCentimetersToNormalizedScale(float centimeters)
        {
            return Mathf.Clamp01(HeightModelScaleToNormalizedScale(HeightCentimetersToModelScale(centimeters)));
        }
    }
}
