/*
 * Holds name prefixes and folders for baked textures, and builds the table that maps each baking
 * setting key to its handler.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StaticConf{
	public static class Baking {
        /// <summary>
        /// The shirt and shoes tangent space prefixes are the same string.
        /// </summary>
        public const string ShirtTangentSpaceTexturePrefix = "n_";
        public const string AtlasPrefix = "atlas_";
		public const string ShoesTangentSpaceTexturePrefix = "n_";
		
        /// <summary>
        /// Both paths are built from Application.dataPath when the class is first used.
        /// </summary>
        public static string NormalsPath = Application.dataPath + "/Textures/Characters/Players/Uniform/Normals/Baked";
        public static string AtlasNormalsPath = Application.dataPath + "/Textures/Characters/Players/Uniform/Normals/AtlasBaked";

        /// <summary>
        /// Each call returns a new dictionary with new handlers. The four keys must stay distinct,
        /// because Dictionary.Add throws on a duplicate key.
        /// </summary>
        public static Dictionary<string, BakingHandler> GetBakingHandlers()
        {
            Dictionary<string, BakingHandler> bakingHandlers = new Dictionary<string, BakingHandler>();
            bakingHandlers.Add(Baking.BakingSettings.TeammatesShirt, new ShirtBakingHandler()); 
            bakingHandlers.Add(Baking.BakingSettings.OpponentsShirt, new ShirtBakingHandler()); 
            // Shoes are baked with the same handler type as shirts.
            bakingHandlers.Add(Baking.BakingSettings.PlayerShoes, new ShirtBakingHandler());
            bakingHandlers.Add(Baking.BakingSettings.ShirtNumber, new NameBakingHandler());

            return bakingHandlers;
        }

        public static class BakingSettings {
            public const string TeammatesShirt = "teammates_shirt";
            public const string OpponentsShirt = "opponents_shirt";
            public const string PlayerShoes = "player_shoes";
            public const string ShirtNumber = "shirt_number";
        }
	}
}
