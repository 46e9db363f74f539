/*
 * Static lookup tables that give each achievement, keyed by its identifier string, an icon name
 * and a point value, and give each icon name a display color. AchievementsUtils reads them: an
 * identifier resolves to an icon through AchievementsIcons, the icon to a Color through
 * IconsColors, and the same identifier to points through AchievementsPoints, which are summed over
 * completed achievements. Nothing here checks that the tables agree with each other; a missing
 * identifier falls back in AchievementsUtils to the "player" icon or to zero points. All three
 * dictionaries are built by collection initializers when the class is first touched.
 */
using UnityEngine;
using System.Collections.Generic;
namespace AchievementsConst
{
    /// <summary>
    /// Holds only data; the fields are public and not readonly, so a table replaced or edited at
    /// runtime is what every later lookup in AchievementsUtils sees.
    /// </summary>
    public static class Bind
    {
        /// <summary>
        /// Icon name to RGBA color, with components in Unity's 0 to 1 range and alpha 0.96 on every
        /// entry. The "player" key must stay, because GetIconColor uses IconsColors["player"] as
        /// its fallback and would throw KeyNotFoundException without it. Example: identifier
        /// "CgkI2dWK4pYSEAIQBA" maps to "cup", which yields (0.24, 0.6, 0.9, 0.96). Every icon name
        /// used as a value in AchievementsIcons is one of these five keys.
        /// </summary>
        public static Dictionary<string,Color> IconsColors = new Dictionary<string,Color>()
        {
            {"money", new Color(0.24f,0.6f,0.1f,0.96f)},
            {"player", new Color(0.09f,0.25f,0.96f,0.96f)},
            {"ball", new Color(0.25f,0.68f,0f,0.96f)},
            {"cup", new Color(0.24f,0.6f,0.9f,0.96f)},
            {"trend", new Color(0.87f,0.47f,0.53f,0.96f)}
        };
        /// <summary>
        /// Achievement identifier to icon name. Keys use the default case-sensitive string
        /// comparer, so an identifier must match AchievementDescriptor.Identifier exactly. The
        /// initializer calls Add for each pair, so a duplicated key would throw while the class
        /// initializes and make every access to Bind fail with a TypeInitializationException. The
        /// blank-line grouping only aids reading; order has no effect on lookup.
        /// </summary>
        public static Dictionary<string,string> AchievementsIcons = new Dictionary<string,string>()
        {
            {"CgkI2dWK4pYSEAIQGg","money"},
            {"CgkI2dWK4pYSEAIQGw","money"},
            {"CgkI2dWK4pYSEAIQHA","money"},
            {"CgkI2dWK4pYSEAIQHQ","money"},
            {"CgkI2dWK4pYSEAIQHg","money"},
            {"CgkI2dWK4pYSEAIQUw","money"},
            {"CgkI2dWK4pYSEAIQUg","money"},
            {"CgkI2dWK4pYSEAIQUQ","money"},

            {"CgkI2dWK4pYSEAIQIg","trend"},
            {"CgkI2dWK4pYSEAIQIw","trend"},
            {"CgkI2dWK4pYSEAIQJA","trend"},
            {"CgkI2dWK4pYSEAIQJQ","trend"},
            {"CgkI2dWK4pYSEAIQJg","trend"},
            {"CgkI2dWK4pYSEAIQJw","trend"},

            {"CgkI2dWK4pYSEAIQTw","trend"},
            {"CgkI2dWK4pYSEAIQSw","trend"},
            {"CgkI2dWK4pYSEAIQTQ","trend"},
            {"CgkI2dWK4pYSEAIQTA","trend"},
            {"CgkI2dWK4pYSEAIQTg","trend"},
            {"CgkI2dWK4pYSEAIQQA","trend"},
            {"CgkI2dWK4pYSEAIQQQ","trend"},
            {"CgkI2dWK4pYSEAIQQg","trend"},
            {"CgkI2dWK4pYSEAIQRQ","trend"},
            {"CgkI2dWK4pYSEAIQQw","trend"},
            {"CgkI2dWK4pYSEAIQRA","trend"},
            {"CgkI2dWK4pYSEAIQRg","trend"},

            {"CgkI2dWK4pYSEAIQAQ","ball"},
            {"CgkI2dWK4pYSEAIQIQ","money"},
            {"CgkI2dWK4pYSEAIQAw","player"},
            {"CgkI2dWK4pYSEAIQCw","player"},
            {"CgkI2dWK4pYSEAIQDA","player"},
            {"CgkI2dWK4pYSEAIQDQ","player"},
            {"CgkI2dWK4pYSEAIQKA","trend"},
            {"CgkI2dWK4pYSEAIQKw","trend"},
            {"CgkI2dWK4pYSEAIQKQ","trend"},
            {"CgkI2dWK4pYSEAIQKg","trend"},

            {"CgkI2dWK4pYSEAIQOA","money"},
            {"CgkI2dWK4pYSEAIQOQ","money"},
            {"CgkI2dWK4pYSEAIQOg","money"},
            {"CgkI2dWK4pYSEAIQOw","money"},
            {"CgkI2dWK4pYSEAIQSQ","money"},
            {"CgkI2dWK4pYSEAIQPA","money"},
            {"CgkI2dWK4pYSEAIQRw","money"},

            {"CgkI2dWK4pYSEAIQSg","trend"},
            {"CgkI2dWK4pYSEAIQPQ","trend"},
            {"CgkI2dWK4pYSEAIQSA","trend"},

            {"CgkI2dWK4pYSEAIQBw","player"},
            {"CgkI2dWK4pYSEAIQCA","player"},
            {"CgkI2dWK4pYSEAIQCQ","player"},
            {"CgkI2dWK4pYSEAIQCg","player"},

            {"CgkI2dWK4pYSEAIQAg","ball"},
            {"CgkI2dWK4pYSEAIQBQ","ball"},
            {"CgkI2dWK4pYSEAIQBg","ball"},
            {"CgkI2dWK4pYSEAIQBA","cup"},
            {"CgkI2dWK4pYSEAIQDw","cup"},

            {"CgkI2dWK4pYSEAIQEA","cup"},
            {"CgkI2dWK4pYSEAIQEQ","cup"},
            {"CgkI2dWK4pYSEAIQEg","ball"},
            {"CgkI2dWK4pYSEAIQEw","ball"},
            {"CgkI2dWK4pYSEAIQFA","ball"},
            {"CgkI2dWK4pYSEAIQFQ","ball"},
            {"CgkI2dWK4pYSEAIQFg","ball"},
            {"CgkI2dWK4pYSEAIQFw","ball"},
            {"CgkI2dWK4pYSEAIQGA","ball"},
            {"CgkI2dWK4pYSEAIQGQ","ball"},
            {"CgkI2dWK4pYSEAIQHw","ball"},
            {"CgkI2dWK4pYSEAIQIA","ball"},
            {"CgkI2dWK4pYSEAIQDg","ball"},
            {"CgkI2dWK4pYSEAIQLA","ball"},
            {"CgkI2dWK4pYSEAIQLQ","ball"},
            {"CgkI2dWK4pYSEAIQLg","ball"},
            {"CgkI2dWK4pYSEAIQLw","ball"},
            {"CgkI2dWK4pYSEAIQMA","cup"},
            {"CgkI2dWK4pYSEAIQMQ","cup"},
            {"CgkI2dWK4pYSEAIQMg","ball"},
            {"CgkI2dWK4pYSEAIQMw","ball"},
            {"CgkI2dWK4pYSEAIQNA","ball"},
            {"CgkI2dWK4pYSEAIQNQ","ball"},
            {"CgkI2dWK4pYSEAIQNg","ball"},
            {"CgkI2dWK4pYSEAIQNw","cup"},

            {"CgkI2dWK4pYSEAIQPg","cup"},
            {"CgkI2dWK4pYSEAIQPw","player"},
            {"CgkI2dWK4pYSEAIQUA","trend"},
            {"CgkI2dWK4pYSEAIQVA","cup"},
            {"CgkI2dWK4pYSEAIQVQ","cup"}
        };
        /// <summary>
        /// Achievement identifier to the points it is worth once completed; the values here are 1,
        /// 2 or 5. GetTotalAchievementsPoints adds the value of each completed achievement, so
        /// completing "CgkI2dWK4pYSEAIQRg" (5) and "CgkI2dWK4pYSEAIQAQ" (2) gives 7, and an
        /// identifier missing from this table adds 0 rather than failing. The duplicate-key rule of
        /// AchievementsIcons applies here too. TotalPoint returns a fixed 100 that is not computed
        /// from these values.
        /// </summary>
        public static Dictionary<string,int> AchievementsPoints = new Dictionary<string,int>()
        {
            {"CgkI2dWK4pYSEAIQGg",2},
            {"CgkI2dWK4pYSEAIQGw",2},
            {"CgkI2dWK4pYSEAIQHA",2},
            {"CgkI2dWK4pYSEAIQHQ",2},
            {"CgkI2dWK4pYSEAIQHg",2},
            
            {"CgkI2dWK4pYSEAIQUw",1},
            {"CgkI2dWK4pYSEAIQUg",1},
            {"CgkI2dWK4pYSEAIQUQ",1},
            {"CgkI2dWK4pYSEAIQIg",1},
            {"CgkI2dWK4pYSEAIQIw",1},
            {"CgkI2dWK4pYSEAIQJA",1},
            {"CgkI2dWK4pYSEAIQJQ",1},
            {"CgkI2dWK4pYSEAIQJg",1},
            {"CgkI2dWK4pYSEAIQJw",1},
            
            {"CgkI2dWK4pYSEAIQTw",2},
            {"CgkI2dWK4pYSEAIQSw",2},
            {"CgkI2dWK4pYSEAIQTQ",2},
            {"CgkI2dWK4pYSEAIQTA",2},
            {"CgkI2dWK4pYSEAIQTg",2},
            {"CgkI2dWK4pYSEAIQQA",2},
            {"CgkI2dWK4pYSEAIQQQ",2},
            {"CgkI2dWK4pYSEAIQQg",2},
            {"CgkI2dWK4pYSEAIQRQ",1},
            {"CgkI2dWK4pYSEAIQQw",1},
            {"CgkI2dWK4pYSEAIQRA",1},
            {"CgkI2dWK4pYSEAIQRg",5},
            
            {"CgkI2dWK4pYSEAIQAQ",2},
            {"CgkI2dWK4pYSEAIQIQ",1},
            {"CgkI2dWK4pYSEAIQAw",2},
            {"CgkI2dWK4pYSEAIQCw",1},
            {"CgkI2dWK4pYSEAIQDA",1},
            {"CgkI2dWK4pYSEAIQDQ",1},
            {"CgkI2dWK4pYSEAIQKA",1},
            {"CgkI2dWK4pYSEAIQKw",1},
            {"CgkI2dWK4pYSEAIQKQ",1},
            {"CgkI2dWK4pYSEAIQKg",1},
            
            {"CgkI2dWK4pYSEAIQOA",2},
            {"CgkI2dWK4pYSEAIQOQ",1},
            {"CgkI2dWK4pYSEAIQOg",1},
            {"CgkI2dWK4pYSEAIQOw",1},
            {"CgkI2dWK4pYSEAIQSQ",2},
            {"CgkI2dWK4pYSEAIQPA",2},
            {"CgkI2dWK4pYSEAIQRw",2},
            {"CgkI2dWK4pYSEAIQSg",1},
            {"CgkI2dWK4pYSEAIQPQ",1},
            {"CgkI2dWK4pYSEAIQSA",1},
            
            {"CgkI2dWK4pYSEAIQBw",1},
            {"CgkI2dWK4pYSEAIQCA",1},
            {"CgkI2dWK4pYSEAIQCQ",1},
            {"CgkI2dWK4pYSEAIQCg",1},
            
            {"CgkI2dWK4pYSEAIQAg",2},
            {"CgkI2dWK4pYSEAIQBQ",2},
            {"CgkI2dWK4pYSEAIQBg",1},
            {"CgkI2dWK4pYSEAIQBA",2},
            {"CgkI2dWK4pYSEAIQDw",1},
            
            {"CgkI2dWK4pYSEAIQEA",1},
            {"CgkI2dWK4pYSEAIQEQ",1},
            {"CgkI2dWK4pYSEAIQEg",2},
            {"CgkI2dWK4pYSEAIQEw",1},
            {"CgkI2dWK4pYSEAIQFA",1},
            {"CgkI2dWK4pYSEAIQFQ",1},
            {"CgkI2dWK4pYSEAIQFg",1},
            {"CgkI2dWK4pYSEAIQFw",1},
            {"CgkI2dWK4pYSEAIQGA",1},
            {"CgkI2dWK4pYSEAIQGQ",1},
            {"CgkI2dWK4pYSEAIQHw",2},
            {"CgkI2dWK4pYSEAIQIA",1},
            {"CgkI2dWK4pYSEAIQLA",1},
            {"CgkI2dWK4pYSEAIQLQ",2},
            {"CgkI2dWK4pYSEAIQLg",2},
            {"CgkI2dWK4pYSEAIQLw",1},
            {"CgkI2dWK4pYSEAIQMA",1},
            {"CgkI2dWK4pYSEAIQMQ",1},
            {"CgkI2dWK4pYSEAIQMg",1},
            {"CgkI2dWK4pYSEAIQMw",1},
            {"CgkI2dWK4pYSEAIQNA",2},
            {"CgkI2dWK4pYSEAIQNQ",2},
            {"CgkI2dWK4pYSEAIQNg",1},
            {"CgkI2dWK4pYSEAIQNw",5},
            
            {"CgkI2dWK4pYSEAIQPg",5},
            {"CgkI2dWK4pYSEAIQPw",1},
            
            {"CgkI2dWK4pYSEAIQDg",1},
            
            {"CgkI2dWK4pYSEAIQUA",2},
            {"CgkI2dWK4pYSEAIQVA",1},
            {"CgkI2dWK4pYSEAIQVQ",1}
        };    
    }
}
