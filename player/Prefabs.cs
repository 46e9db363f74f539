using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Blendshape;
using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// What the editor holds and the host does not get written (prefabs, scene objects' settings), built of blank parts:
/// the footballer rigs that the first scene's TagBag names (the renderers, blend-shapers and LODs the scripts reach),
/// every menu prefab that the game's subsistem and content tables name, and the settings of scene objects. Given to Resources.Load through
/// Host.AssetProvider.
/// </summary>
public static class Prefabs
{
	static readonly Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();

	static readonly HashSet<string> footballers = new HashSet<string>
	{
		"Players/Player", "Players/Teammate", "Players/Opponent", "Players/GoalkeeperTeammate", "Players/Goalkeeper",
	};

	public static UnityEngine.Object Provide(string path, Type type)
	{
		// Art (materials, meshes, textures, animation clips) is not written: each one asked for is a blank placeholder of its name
		// (a clip that Resources/ holds as JSON, its events, is read from there).
		string name = path.Substring(path.LastIndexOf('/') + 1);
		if (type == typeof(Material))
			return new Material((Shader)null) { name = name };
		if (type == typeof(Mesh))
			return new Mesh { name = name };
		if (type == typeof(Texture2D) || type == typeof(Texture))
			return new Texture2D(1, 1) { name = name };
		if (type == typeof(AnimationClip) && !File.Exists(Path.Combine(Host.ResourcesPath, path + ".json")))
			return new AnimationClip { name = name };
		List<string> contents;
		bool isMenu = menus.TryGetValue(path, out contents);
		bool isStadium = path.StartsWith(StaticConf.Stadiums.StadiumPrefabFolder);
		bool isBall = path.StartsWith("Balls/");
		// An action's schema (where its players and areas stand, editor data) is blank, no areas, unless Resources/ holds it.
		if (path.StartsWith("Schema/") && type == typeof(SchemaReference) && !File.Exists(Path.Combine(Host.ResourcesPath, path + ".json")))
		{
			SchemaReference schema = ScriptableObject.CreateInstance<SchemaReference>();
			Fill(schema, 1);
			return schema;
		}
		// The tackle QTE's templates (TackleQTE batch): the colliders that it sets on the opponent's legs, and the hit's particle.
		if (path.StartsWith("TackleQTE/") && type.IsAssignableFrom(typeof(GameObject)))
			return built.TryGetValue(path, out GameObject part) && part != null ? part : built[path] = TackleQtePart(name);
		if (path == "Commentary/CommentaryItem" && type.IsAssignableFrom(typeof(GameObject)))
			return built.TryGetValue(path, out GameObject item) && item != null ? item : built[path] = CommentaryItem();
		if (path == "Training/Pole" && type.IsAssignableFrom(typeof(GameObject)))
			return built.TryGetValue(path, out GameObject pole) && pole != null ? pole : built[path] = Pole();
		if (!(isMenu || isStadium || isBall || footballers.Contains(path)) || !type.IsAssignableFrom(typeof(GameObject)))
			return null;
		GameObject prefab;
		if (!built.TryGetValue(path, out prefab) || prefab == null)
			built[path] = prefab = isMenu ? Menu(path, contents) : isStadium ? Stadium(path) : isBall ? Ball(path)
				: Footballer(path.Substring(path.IndexOf('/') + 1));
		return prefab;
	}

	// Each prefab path that the subsistem and content tables name (StaticConf.Game.MenuSubsistem and
	// MenuContentResources, the Menu and the Game scene's), with the content ids that a table maps to it; the
	// tables key on the hashes of the MenuContentsId and PopupContentsId constants.
	static readonly Dictionary<int, string> ids = new Dictionary<int, string>();
	static readonly Dictionary<string, List<string>> menus = Menus();

	static Dictionary<string, List<string>> Menus()
	{
		foreach (Type names in new[] { typeof(StaticConf.Game.MenuContentsId), typeof(StaticConf.Game.PopupContentsId) })
		{
			foreach (FieldInfo f in names.GetFields(BindingFlags.Public | BindingFlags.Static))
				ids[((string)f.GetValue(null)).GetHashCode()] = (string)f.GetValue(null);
		}
		Dictionary<string, List<string>> menus = new Dictionary<string, List<string>>();
		foreach (Type tables in new[] { typeof(StaticConf.Game.MenuSubsistem), typeof(StaticConf.Game.MenuContentResources) })
		{
			foreach (FieldInfo f in tables.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
			{
				foreach (KeyValuePair<int, string> entry in f.GetValue(null) as Dictionary<int, string> ?? new Dictionary<int, string>())
				{
					List<string> contents;
					if (!menus.TryGetValue(entry.Value, out contents))
						menus[entry.Value] = contents = new List<string>();
					if (!contents.Contains(ids[entry.Key]))
						contents.Add(ids[entry.Key]);
				}
			}
		}
		return menus;
	}

	// A subsistem prefab: the subsistem that puts it under "UI Root" and one page for each of its content ids.
	static GameObject Menu(string path, List<string> contents)
	{
		GameObject root = Host.NewPrefab(path);
		UIMenu.MenuSubsistem subsistem = root.AddComponent<UIMenu.MenuSubsistem>();
		List<UIMenu.IMenuContent> pages = new List<UIMenu.IMenuContent>();
		foreach (string contentId in contents)
		{
			Type type = PageClass(contentId);
			if (type != null)
				pages.Add(Page(root, type, contentId));
			if (type != null)
				Tabs(pages[pages.Count - 1], contents);
		}
		// A page's part that points to a nav bar or an atlas configurator of its own (the shop's category bar and
		// item atlases) points to the subsistem's nav bar page's bar and to its page's configurator; that part initializes
		// the bar (after adding its tabs), so the nav bar page does not at its own initialization.
		UIMenu.IMenuContent bar = pages.Find(p => p is UIMenu.NavBarContent);
		foreach (MonoBehaviour part in root.GetComponentsInChildren<MonoBehaviour>(true))
		{
			foreach (FieldInfo f in part is UIMenu.IMenuContent ? new FieldInfo[0] : part.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
			{
				if (f.FieldType == typeof(NavigationBar) && bar != null)
				{
					f.SetValue(part, GetField(bar, "navBar"));
					((UIMenu.NavBarContent)bar).InitOnAwake = false;
				}
				if (f.FieldType == typeof(AtlasConfigurator) && part.GetComponentInParent<UIMenu.IMenuContent>() != null)
					f.SetValue(part, GetField(part.GetComponentInParent<UIMenu.IMenuContent>(), "atlasConf"));
			}
		}
		Set(subsistem, "parentName", "UI Root");
		Set(subsistem, "menuContents", pages.ToArray());
		Fill(subsistem, 0);
		return root;
	}

	// A page of the content id, with blank widgets; its atlas configurator lists the atlases that
	// Conf/Atlas/AtlasConf names for the content, each a blank UIAtlas.
	static UIMenu.IMenuContent Page(GameObject root, Type type, string contentId)
	{
		GameObject panel = Child(root, contentId);
		// Each page is an NGUI panel, the parent rect of its widgets.
		panel.AddComponent<UIPanel>();
		UIMenu.IMenuContent page = (UIMenu.IMenuContent)panel.AddComponent(type);
		page.contentIdName = contentId;
		FieldInfo category = type.Name == contentId ? null : Category(type, contentId);
		if (category != null)
			category.SetValue(page, Enum.Parse(category.FieldType, contentId.Substring(4, contentId.Length - 11)));
		Fill(page, 4);
		// The values that the editor holds for the page class's fields and that its code reads as data (a slider's
		// steps, a price list); a value that differs by prefab (each scene's status bar) under the prefab's path.
		foreach (string key in new[] { type.Name, root.name + "/" + type.Name })
		{
			JsonElement values = Json("Scenes/PageFields.json", key);
			if (values.ValueKind == JsonValueKind.Object)
				AssetJson.Fill(page, values);
		}
		if (page is UIMenu.NavBarContent)
			NavBarPages((NavigationBar)GetField(page, "navBar"), contentId);
		if (page is UIMenu.PageMatchSelectorContent)
			MatchEvents(page);
		// A page that shows and hides its own object but does nothing at its initial deactivation was saved hidden;
		// not one with an option selector, which takes its selection at its Awake, before the page subscribes to it.
		byte[] hide = type.GetMethod("InternalInitialDeactivate", BindingFlags.Instance | BindingFlags.NonPublic).GetMethodBody().GetILAsByteArray();
		if (hide.Length <= 2 && page.gameObject.GetComponentInChildren<UIOptionSelector>(true) == null && System.Linq.Enumerable.Any(Calls(type), c => c.Item1.Name == "SetActive" && c.Item1.DeclaringType == typeof(GameObject)))
			page.gameObject.SetActive(false);
		Set(GetField(page, "atlasConf"), "atlasPackages", Atlases(page.gameObject, "Conf/Atlas/AtlasConf.json", contentId));
		// The stamp's animation, on its page, plays a clip that shows the particles at its start and ends the stamp.
		if (page is UIMenu.StampContent)
		{
			AnimationClip stamp = new AnimationClip { name = "stamp", length = 1f };
			stamp.AddEvent(new AnimationEvent { functionName = "PlayParticle" });
			stamp.AddEvent(new AnimationEvent { functionName = "AnimationFinished", time = stamp.length });
			Set(page, "stampAnimation", page.gameObject.AddComponent<Animation>());
			((Animation)GetField(page, "stampAnimation")).clip = stamp;
		}
		// The credits' Animation, on the page (its clips' events reach it), holds the clips of Animations/Credits/; the
		// teams' part has a label for each name of its longest entry.
		if (page is UIMenu.CompanyCreditsMenuContent)
		{
			Animation anim = page.gameObject.AddComponent<Animation>();
			foreach (string clip in new[] { "CreditsTitleAnim", "CreditsTeamAnim", "CreditsSubtitleAnim" })
				anim.AddClip(Resources.Load<AnimationClip>("Animations/Credits/" + clip), clip);
			Set(page, "anim", anim);
			CompanyTeams teams = (CompanyTeams)GetField(page, "companyTeamInfo");
			int names = ((CompanyTeams.team_info[])GetField(teams, "teamInfo")).Max(t => t.GetTeamLength());
			Set(teams, "teamLabel", Enumerable.Range(0, names).Select(i => (UILabel)Blank(teams, typeof(UILabel), "teamLabel" + i, 1)).ToArray());
		}
		if (page is UIMenu.InGameMessageContent)
			Messages((UIMenu.UIInGameMessageManager)GetField(page, "ingameMessageManager"));
		return page;
	}

	// The message page's slots: three (an action's message and its season's and career's records), each a message with
	// its labels, its move (a tween on it) and its enter clip (Resources/Animations/InGameMessage/Enter), whose end event
	// starts its show time; and a place for each.
	static void Messages(UIMenu.UIInGameMessageManager manager)
	{
		UIMenu.InGameMessageInterface[] slots = new UIMenu.InGameMessageInterface[3];
		Transform[] places = new Transform[slots.Length];
		for (int i = 0; i < slots.Length; i++)
		{
			GameObject slot = Child(manager.gameObject, "message" + i);
			Animation enter = slot.AddComponent<Animation>();
			enter.clip = Resources.Load<AnimationClip>("Animations/InGameMessage/Enter");
			enter.playAutomatically = false;
			UIMenu.UIInGameMessage message = slot.AddComponent<UIMenu.UIInGameMessage>();
			Set(message, "anim_enter", enter);
			(message.animAdjustMessage = slot.AddComponent<TweenPosition>()).enabled = false;
			Fill(message, 2);
			slots[i] = message;
			places[i] = Child(manager.gameObject, "place" + i).transform;
		}
		Set(manager, "inGameMessages", slots);
		Set(manager, "messageFinalTranf", places);
	}

	static JsonElement Json(string file, string key)
	{
		using (JsonDocument conf = JsonDocument.Parse(File.ReadAllText(Path.Combine(Host.ResourcesPath, file))))
			return conf.RootElement.TryGetProperty(key, out JsonElement value) ? value.Clone() : default(JsonElement);
	}

	// A blank UIAtlas for each atlas id that the JSON file lists under the key; a reference atlas points to its art.
	static UIAtlasPackage[] Atlases(GameObject owner, string file, string key, bool reference = false)
	{
		List<UIAtlasPackage> atlases = new List<UIAtlasPackage>();
		using (JsonDocument conf = JsonDocument.Parse(File.ReadAllText(Path.Combine(Host.ResourcesPath, file))))
		{
			JsonElement ids;
			if (conf.RootElement.TryGetProperty(key, out ids))
			{
				foreach (JsonElement id in ids.EnumerateArray())
				{
					UIAtlasPackage package = new UIAtlasPackage();
					UIAtlas atlas = Child(owner, id.GetString()).AddComponent<UIAtlas>();
					if (reference)
						atlas.replacement = Child(atlas.gameObject, id.GetString()).AddComponent<UIAtlas>();
					atlas.spriteMaterial = new Material((Shader)null) { name = id.GetString() };
					Set(package, "id", id.GetString());
					Set(package, "atlasReference", atlas);
					atlases.Add(package);
				}
			}
		}
		return atlases.ToArray();
	}

	// The match selector's events (MatchEventInfo assets): the league match, the training, the daily challenge and
	// the slot machine, each with a blank event prefab; the event panel's icon is a part that its Awake moves.
	static void MatchEvents(UIMenu.IMenuContent page)
	{
		MatchEventInfo[] events = { MatchEventInfoNormal.Create(), MatchEventInfoTraining.Create(), MatchEventInfoDaily.Create(), MatchEventInfoSlotMachine.Create() };
		MatchEventInfo.MatchInfoType[] types = { MatchEventInfo.MatchInfoType.Normal, MatchEventInfo.MatchInfoType.Training, MatchEventInfo.MatchInfoType.SpecialEvent, MatchEventInfo.MatchInfoType.SlotMachine };
		MatchEventInfoCommand.MATCH_EVENT_CMD[] commands = { MatchEventInfoCommand.MATCH_EVENT_CMD.PLAY_NORMAL_MATCH, MatchEventInfoCommand.MATCH_EVENT_CMD.PLAY_TRAINING, MatchEventInfoCommand.MATCH_EVENT_CMD.PlAY_CHALLENGE, MatchEventInfoCommand.MATCH_EVENT_CMD.PLAY_SLOTMACHINE };
		for (int i = 0; i < events.Length; i++)
		{
			Fill(events[i], 0);
			events[i].type = types[i];
			events[i].command = commands[i];
			events[i].matchSelectorEventPrefab = Host.NewPrefab(types[i] + "Event");
			Fill(events[i].matchSelectorEventPrefab.AddComponent<UIMatchSelectorEvent>(), 4);
		}
		Set(GetField(page, "matchEventManager"), "matchEventInfo", events);
		Component info = (Component)GetField(page, "eventInfo");
		((UIMatchSelectorEventInfo)info).icon = Child(info.gameObject, "icon");
	}

	// A nav bar's pages: the configurators that show the bar, in the table's order, each with its page (the
	// configurator's content named "Page..."); the first that shows the bar with no page of its own is the bar's
	// general configurator.
	static void NavBarPages(NavigationBar bar, string contentId)
	{
		foreach (KeyValuePair<string, string[]> configurator in Configurators(contentId))
		{
			string page = Array.Find(configurator.Value, c => c.StartsWith("Page"));
			if (page == null)
			{
				if (string.IsNullOrEmpty(bar.menuConfiguratorId))
					bar.menuConfiguratorId = configurator.Key;
				continue;
			}
			NavigationBar.NavBarElemInfo info = new NavigationBar.NavBarElemInfo();
			Fill(info, 1);
			info.contentId = page;
			info.menuConfiguratorId = configurator.Key;
			bar.navBarElemsInfo.Add(info);
		}
		// As many pages as the highest page that the code sets on the bar (SetInitialPageToShow(n) after the bar's
		// name) names, the others blank; a bar of more than three pages scrolls round between its two portals, and
		// one of five to eight also has copies of its pages, which label their page preview's "Label".
		int count;
		AskedFor();
		pages.TryGetValue(contentId, out count);
		while (bar.navBarElemsInfo.Count < count)
		{
			NavigationBar.NavBarElemInfo info = new NavigationBar.NavBarElemInfo();
			Fill(info, 1);
			string page;
			if (pageContents.TryGetValue(contentId + "/" + bar.navBarElemsInfo.Count, out page))
				info.contentId = page;
			bar.navBarElemsInfo.Add(info);
		}
		bar.mPortalLeft = Child(bar.gameObject, "mPortalLeft");
		bar.mPortalRight = Child(bar.gameObject, "mPortalRight");
		Child(bar.PagePreviewPrefab, "Label").AddComponent<UILabel>();
	}

	// The configurators (StaticConf.Game.MenuConfiguratorId) that show the content: each one's name (its field's
	// name, or that name less "Id", whichever the field hashes) and contents.
	static IEnumerable<KeyValuePair<string, string[]>> Configurators(string contentId)
	{
		Type table = typeof(StaticConf.Game.MenuConfiguratorId);
		Dictionary<int, int[]> configurators = (Dictionary<int, int[]>)table.GetField("PageConfigurator", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		foreach (FieldInfo f in table.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
		{
			int[] contents;
			if (f.FieldType == typeof(int) && configurators.TryGetValue((int)f.GetValue(null), out contents) && Array.IndexOf(contents, contentId.GetHashCode()) >= 0)
				yield return new KeyValuePair<string, string[]>(f.Name.GetHashCode() == (int)f.GetValue(null) ? f.Name : f.Name.Substring(0, f.Name.Length - 2),
					Array.ConvertAll(contents, c => ids[c]));
		}
	}

	// A page's tab buttons (StatusButtonInfo, "<content>Button") open the other contents of its subsistem, one
	// each; the grid that its tabs show in ("contentsConfig") is the configurator that shows the page.
	static void Tabs(UIMenu.IMenuContent page, List<string> contents)
	{
		foreach (FieldInfo f in page.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
		{
			if (f.FieldType == typeof(StatusButtonInfo[]))
			{
				List<string> tabs = contents.FindAll(c => c != page.contentIdName);
				f.SetValue(page, tabs.ConvertAll(tab =>
				{
					StatusButtonInfo button = (StatusButtonInfo)Blank(page, typeof(StatusButtonInfo), tab + "Button", 2);
					button.contentToOpen = tab;
					return button;
				}).ToArray());
			}
			if (f.Name == "contentsConfig")
				f.SetValue(page, Configurators(page.contentIdName).Select(c => c.Key).FirstOrDefault() ?? string.Empty);
		}
	}

	// The class that the code takes a content as: the page class of the id's name; where none has it, the one
	// whose own RegisterMenuContentId files a page under the id, else the class that GetMenuContent<T> asks for,
	// else the page class with an enum value that the id names, else, for a popup id (PopupContentsId), of the
	// popup classes that file a popup under the name set in the editor and take the parameters that the code shows the
	// popup with, the one whose name's words best match the id's (most shared, fewest of its own besides; the shorter
	// name on a tie); the class of the id's plural name (PopupSkill: PopupSkills) before those.
	static Type PageClass(string contentId)
	{
		Type asked;
		Type[] types = Array.FindAll(typeof(UIMenu.IMenuContent).Assembly.GetTypes(), t => typeof(UIMenu.IMenuContent).IsAssignableFrom(t) && !t.IsAbstract);
		return Array.Find(types, t => t.Name == contentId || t.Name == contentId + "s") ?? Array.Find(types, t => Registers(t, contentId))
			?? (AskedFor().TryGetValue(contentId, out asked) ? asked : null) ?? Array.Find(types, t => Category(t, contentId) != null)
			?? types.Where(t => typeof(StaticConf.Game.PopupContentsId).GetField(contentId) != null && typeof(UIMenu.IPopupContent).IsAssignableFrom(t)
				&& Registers(t, "EditorName", "EditorName") && Takes(t, contentId)).OrderByDescending(t => Match(t.Name, contentId)).ThenBy(t => t.Name.Length).FirstOrDefault();
	}

	static Dictionary<string, List<Type>> passed;

	// Whether the popup class's SetParameters takes (its cast, isinst) each parameter class that a ShowPopup call passes
	// with the id: the last PopUpParameters that the calling method builds before the call, under the last string
	// that it hashes.
	static bool Takes(Type type, string contentId)
	{
		if (passed == null)
		{
			passed = new Dictionary<string, List<Type>>();
			foreach (Type t in typeof(UIMenu.IMenuContent).Assembly.GetTypes())
			{
				string last = null, id = null;
				Type built = null;
				MethodBase method = null;
				foreach (Tuple<MethodBase, OpCode, int> ins in Instructions(t))
				{
					if (ins.Item1 != method)
					{
						last = id = null;
						built = null;
					}
					method = ins.Item1;
					MethodBase called = ins.Item2 == OpCodes.Call || ins.Item2 == OpCodes.Callvirt || ins.Item2 == OpCodes.Newobj ? ins.Item1.Module.ResolveMethod(ins.Item3, Generic(t), Generic(ins.Item1)) : null;
					last = ins.Item2 == OpCodes.Ldstr ? ins.Item1.Module.ResolveString(ins.Item3) : last;
					id = called != null && (called.Name == "Of" || called.Name == "GetHashCode") ? last : id;
					built = ins.Item2 == OpCodes.Newobj && typeof(UIMenu.PopUpParameters).IsAssignableFrom(called.DeclaringType) ? called.DeclaringType : built;
					if (called != null && called.Name == "ShowPopup" && id != null && built != null)
						(passed.ContainsKey(id) ? passed[id] : passed[id] = new List<Type>()).Add(built);
				}
			}
		}
		MethodInfo set = type.GetMethod("SetParameters");
		Type taken = Instructions(set.DeclaringType).Where(i => i.Item1.MetadataToken == set.MetadataToken && i.Item2 == OpCodes.Isinst).Select(i => set.Module.ResolveType(i.Item3)).FirstOrDefault();
		return taken == null || !passed.ContainsKey(contentId) || passed[contentId].All(taken.IsAssignableFrom);
	}

	// A page class that shows one of its enum's values, the one that the id names ("Page" + value + "Content"):
	// its field of that enum, else null.
	static FieldInfo Category(Type type, string contentId)
	{
		string value = contentId.StartsWith("Page") && contentId.EndsWith("Content") ? contentId.Substring(4, contentId.Length - 11) : null;
		return Array.Find(type.GetFields(), f => f.FieldType.IsEnum && Enum.IsDefined(f.FieldType, value ?? string.Empty));
	}

	static int Match(string name, string contentId)
	{
		string[] words = System.Text.RegularExpressions.Regex.Matches(name, "[A-Z][a-z]*").Select(w => w.Value).ToArray();
		int shared = words.Count(w => System.Text.RegularExpressions.Regex.IsMatch(contentId, w + "([A-Z]|$)"));
		return 2 * shared - words.Length;
	}

	static bool Registers(Type type, string contentId, string editorName = "")
	{
		MethodInfo register = type.GetMethod("RegisterMenuContentId", BindingFlags.Instance | BindingFlags.NonPublic);
		if (register.DeclaringType != type)
			return false;
		UIMenu.IMenuContent page = (UIMenu.IMenuContent)RuntimeHelpers.GetUninitializedObject(type);
		page.contentIdName = editorName;
		try
		{
			register.Invoke(page, null);
		}
		catch (TargetInvocationException)
		{
			return false;
		}
		return (int)GetField(page, "contentId") == contentId.GetHashCode();
	}

	static Dictionary<string, Type> asked;
	static Dictionary<string, int> pages;
	static Dictionary<string, string> pageContents;

	// What the code's calls ask for, by the string that the method's IL loads last before the call: the page
	// classes of its GetMenuContent<T> calls, by the content id whose hash they take; and (filled alongside) the
	// pages of a nav bar, by its name, that its SetInitialPageToShow(n) calls need (n + 1), and the page content
	// ("Page...") that the same method then shows beside the bar, as the bar's page n ("bar/n").
	static Dictionary<string, Type> AskedFor()
	{
		if (asked != null)
			return asked;
		asked = new Dictionary<string, Type>();
		pages = new Dictionary<string, int>();
		pageContents = new Dictionary<string, string>();
		foreach (Type t in typeof(UIMenu.IMenuContent).Assembly.GetTypes())
		{
			string set = null;
			foreach (Tuple<MethodBase, string, int> call in Calls(t))
			{
				if (call.Item1.Name == "GetMenuContent" && call.Item1.IsGenericMethod && call.Item2 != null && !asked.ContainsKey(call.Item2))
					asked[call.Item2] = call.Item1.GetGenericArguments()[0];
				if (call.Item1.Name == "SetInitialPageToShow" && call.Item1.GetParameters()[0].ParameterType == typeof(int) && call.Item2 != null && call.Item3 >= 0)
				{
					pages[call.Item2] = Math.Max(pages.ContainsKey(call.Item2) ? pages[call.Item2] : 0, call.Item3 + 1);
					set = call.Item2 + "/" + call.Item3;
				}
				if (call.Item1.Name.StartsWith("ShowContents") && set != null && call.Item2 != null && call.Item2.StartsWith("Page"))
					pageContents[set] = call.Item2;
				if (call.Item1.Name.StartsWith("ShowContents"))
					set = null;
			}
		}
		return asked;
	}

	static Dictionary<short, OpCode> codes;

	// The instructions of the type's own methods: the method, the op code and its operand (a token or a number).
	static IEnumerable<Tuple<MethodBase, OpCode, int>> Instructions(Type t)
	{
		if (codes == null)
		{
			codes = new Dictionary<short, OpCode>();
			foreach (FieldInfo f in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				OpCode code = (OpCode)f.GetValue(null);
				codes[code.Value] = code;
			}
		}
		BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		foreach (MethodBase m in Array.ConvertAll(t.GetMethods(all), m => (MethodBase)m))
		{
			byte[] il = m.GetMethodBody()?.GetILAsByteArray() ?? new byte[0];
			for (int i = 0; i < il.Length;)
			{
				OpCode code = codes[il[i] == 0xFE ? (short)(0xFE00 | il[i + 1]) : il[i]];
				i += code.Size;
				int operand = code.OperandType == OperandType.InlineNone ? 0 : code.OperandType == OperandType.ShortInlineI ? (sbyte)il[i]
					: BitConverter.ToInt32(il, Math.Min(i, il.Length - 4));
				yield return Tuple.Create(m, code, operand);
				i += Operand(code.OperandType, il, i);
			}
		}
	}

	// The methods that the type's own methods call, each with the string that the method's IL loads last before the
	// call and the number that it loads just before it (else -1).
	static IEnumerable<Tuple<MethodBase, string, int>> Calls(Type t)
	{
		string last = null;
		int number = -1;
		MethodBase method = null;
		foreach (Tuple<MethodBase, OpCode, int> ins in Instructions(t))
		{
			MethodBase m = ins.Item1;
			OpCode code = ins.Item2;
			if (m != method)
				last = null;
			method = m;
			if (code == OpCodes.Ldstr)
				last = m.Module.ResolveString(ins.Item3);
			if (code == OpCodes.Call || code == OpCodes.Callvirt)
				yield return Tuple.Create(m.Module.ResolveMethod(ins.Item3, Generic(t), Generic(m)), last, number);
			number = code == OpCodes.Ldc_I4_S || code == OpCodes.Ldc_I4 ? ins.Item3
				: code.Value >= OpCodes.Ldc_I4_0.Value && code.Value <= OpCodes.Ldc_I4_8.Value ? code.Value - OpCodes.Ldc_I4_0.Value : -1;
		}
	}

	// The generic arguments that resolve a token in a generic type or method, else null.
	static Type[] Generic(MemberInfo member)
	{
		Type type = member as Type;
		MethodBase method = member as MethodBase;
		return type != null && type.IsGenericType ? type.GetGenericArguments() : method != null && method.IsGenericMethod ? method.GetGenericArguments() : null;
	}

	static Dictionary<string, List<Type>> itemParts;

	// The parts that the game's code gets (GetComponent<T>) from the object of the owner's field of that name, or
	// (field "^") from the owner's parent.
	static List<Type> ItemParts(Component owner, string field)
	{
		if (itemParts == null)
		{
			itemParts = new Dictionary<string, List<Type>>();
			foreach (Type t in typeof(UIMenu.IMenuContent).Assembly.GetTypes())
			{
				string key = null;
				bool got = false;
				foreach (Tuple<MethodBase, OpCode, int> ins in Instructions(t))
				{
					MethodInfo called = ins.Item2 == OpCodes.Call || ins.Item2 == OpCodes.Callvirt ? ins.Item1.Module.ResolveMethod(ins.Item3, Generic(t), Generic(ins.Item1)) as MethodInfo : null;
					FieldInfo loaded = ins.Item2 == OpCodes.Ldfld ? ins.Item1.Module.ResolveField(ins.Item3, Generic(t), Generic(ins.Item1)) : null;
					if (ins.Item2 == OpCodes.Nop || (got && called != null && called.Name == "get_gameObject") || (key == t.FullName && called != null && called.Name == "get_transform"))
						continue;
					if (got && called != null && called.Name == "GetComponent" && called.IsGenericMethod)
					{
						if (!itemParts.ContainsKey(key))
							itemParts[key] = new List<Type>();
						itemParts[key].Add(called.GetGenericArguments()[0]);
					}
					// Its own parent's part is filed under "^" and its type.
					got = loaded != null ? typeof(Component).IsAssignableFrom(loaded.FieldType) || loaded.FieldType == typeof(GameObject)
						: key == t.FullName && called != null && called.Name == "get_parent";
					key = loaded != null ? loaded.DeclaringType.FullName + "." + loaded.Name : got ? "^" + t.FullName : ins.Item2 == OpCodes.Ldarg_0 ? t.FullName : null;
				}
			}
		}
		List<Type> parts = new List<Type>();
		for (Type t = owner.GetType(); t != null; t = t.BaseType)
			if (itemParts.ContainsKey(field == "^" ? "^" + t.FullName : t.FullName + "." + field))
				parts.AddRange(itemParts[field == "^" ? "^" + t.FullName : t.FullName + "." + field]);
		return parts;
	}

	// The items that a part's code needs in its array of parts: an array that it sizes from the parts' length
	// (new T[parts.Length]) and then indexes by constants needs the highest index plus one.
	static int Needed(Type t, FieldInfo parts)
	{
		List<Tuple<MethodBase, OpCode, int>> code = new List<Tuple<MethodBase, OpCode, int>>();
		for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
			code.AddRange(Instructions(b));
		Func<int, OpCode, int> field = (i, op) => i < code.Count && code[i].Item2 == op ? code[i].Item1.Module.ResolveField(code[i].Item3, Generic(code[i].Item1.DeclaringType), Generic(code[i].Item1)).MetadataToken : 0;
		List<int> sized = new List<int>();
		for (int i = 0; i + 4 < code.Count; i++)
			if (field(i, OpCodes.Ldfld) == parts.MetadataToken && code[i + 1].Item2 == OpCodes.Ldlen && code[i + 3].Item2 == OpCodes.Newarr)
				sized.Add(field(i + 4, OpCodes.Stfld));
		int needed = 0;
		for (int i = 0; i + 1 < code.Count; i++)
		{
			OpCode next = code[i + 1].Item2;
			int index = next == OpCodes.Ldc_I4_S || next == OpCodes.Ldc_I4 ? code[i + 1].Item3
				: next.Value >= OpCodes.Ldc_I4_0.Value && next.Value <= OpCodes.Ldc_I4_8.Value ? next.Value - OpCodes.Ldc_I4_0.Value : -1;
			// An index into an array that another array sizes, or into the array itself (backgroundTeam[1]).
			int array = field(i, OpCodes.Ldfld);
			if (index >= 0 && (sized.Contains(array) || (array == parts.MetadataToken && i + 2 < code.Count && code[i + 2].Item2 == OpCodes.Ldelem_Ref)))
				needed = Math.Max(needed, index + 1);
		}
		return needed;
	}

	// The widget that a blank part's own code gets from its object (an animation of a sprite, say), else null.
	static Type Widget(Type part)
	{
		foreach (Tuple<MethodBase, string, int> call in Calls(part))
			if (call.Item1.Name == "GetComponent" && call.Item1.IsGenericMethod && typeof(UIWidget).IsAssignableFrom(call.Item1.GetGenericArguments()[0]))
				return call.Item1.GetGenericArguments()[0];
		return null;
	}

	static int Operand(OperandType type, byte[] il, int at)
	{
		switch (type)
		{
			case OperandType.InlineNone:
				return 0;
			case OperandType.ShortInlineBrTarget:
			case OperandType.ShortInlineI:
			case OperandType.ShortInlineVar:
				return 1;
			case OperandType.InlineVar:
				return 2;
			case OperandType.InlineI8:
			case OperandType.InlineR:
				return 8;
			case OperandType.InlineSwitch:
				return 4 + 4 * BitConverter.ToInt32(il, at);
			default:
				return 4;
		}
	}

	/// <summary>As Unity deserializes an asset: each serialized field that it leaves empty is a blank part.</summary>
	public static void Fill(object target, int depth)
	{
		for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(target) != null)
					continue;
				// The power-up selector's bar is one slider, which its animation moves.
				if (target is UISliderAnalogToDigital && f.Name == "slider")
				{
					f.SetValue(target, GetField(GetField(target, "sliderAnim"), "slider"));
					continue;
				}
				// An item prefab ("...Prefab"), a widget, a collider and a tween are wired parts even where public; so are a
				// page's own game objects and its scripts that other classes read.
				bool item = f.FieldType == typeof(GameObject) && f.Name.EndsWith("Prefab") || typeof(UIWidget).IsAssignableFrom(f.FieldType) || typeof(UIProgressBar).IsAssignableFrom(f.FieldType)
					|| typeof(Collider).IsAssignableFrom(f.FieldType) || typeof(UITweener).IsAssignableFrom(f.FieldType)
					|| target is UIMenu.IMenuContent && (f.FieldType == typeof(GameObject) && f.DeclaringType != typeof(UIMenu.IMenuContent) || typeof(MonoBehaviour).IsAssignableFrom(f.FieldType) && ReadElsewhere().Contains(f));
				object value = Blank(f.IsDefined(typeof(SerializeField), false) || item ? target as Component : null, f.FieldType, f.Name, depth);
				Array parts = value as Array;
				if (parts != null && parts.Length == 0 && typeof(Component).IsAssignableFrom(f.FieldType.GetElementType()) && target is Component)
				{
					parts = Array.CreateInstance(f.FieldType.GetElementType(), Needed(target.GetType(), f));
					for (int i = 0; i < parts.Length; i++)
						parts.SetValue(Blank((Component)target, f.FieldType.GetElementType(), f.Name + i, depth), i);
					value = parts;
				}
				// A cascade of competition buttons holds one for each competition type (the most that a ranking
				// context shows), each with the parts that its configurator reads from it.
				if (target is ButtonsCascadeConfigurator && f.FieldType == typeof(GameObject[]))
				{
					GameObject[] buttons = new GameObject[Enum.GetValues(typeof(FootballManagement.CompetitionType)).Length];
					for (int i = 0; i < buttons.Length; i++)
					{
						buttons[i] = Child(((Component)target).gameObject, f.Name + i);
						for (Type c = target.GetType(); c != typeof(MonoBehaviour); c = c.BaseType)
							foreach (Tuple<MethodBase, string, int> call in Calls(c))
								if (call.Item1.Name == "GetComponentInChildren" && call.Item1.IsGenericMethod && buttons[i].GetComponent(call.Item1.GetGenericArguments()[0]) == null)
									Fill(buttons[i].AddComponent(call.Item1.GetGenericArguments()[0]), 2);
					}
					value = buttons;
				}
				// The training and statistics pages' selectors: one for each skill and feat, in SkillType's order (the
				// pages index them by the skill), each feat's on the feats' tab, each with its ten level marks (the
				// most levels that a tab's row shows).
				if (f.FieldType == typeof(UITrainingSelector[]))
				{
					UITrainingSelector[] selectors = new UITrainingSelector[10];
					for (int i = 0; i < selectors.Length; i++)
					{
						selectors[i] = (UITrainingSelector)Blank((Component)target, typeof(UITrainingSelector), f.Name + i, depth);
						selectors[i].skillType = (Utils.SkillType)i;
						selectors[i].requiredPageType = i < 5 ? UIMenu.TrainingPageType.SKILLS_1 : UIMenu.TrainingPageType.FEATS;
						selectors[i].uiTrainingLevelElem = new UISprite[10];
						for (int j = 0; j < 10; j++)
							selectors[i].uiTrainingLevelElem[j] = (UISprite)Blank(selectors[i], typeof(UISprite), "level" + j, depth);
					}
					value = selectors;
				}
				// The relation popup's minigame of three gauges ("tres gauges"): a gauge part each.
				if (target is UIMenu.IncreaseRelationPopUp && f.Name == "slider")
					value = Enumerable.Range(0, 3).Select(i => (GaugeSlider)Blank((Component)target, typeof(GaugeSlider), f.Name + i, depth)).ToArray();
				if (target is CreditManager && f.Name == "credits")
					value = Credits((CreditManager)target);
				if (value != null)
					f.SetValue(target, value);
			}
		}
		if (target is UIAnimations.UIAnimationManager)
			Animate((UIAnimations.UIAnimationManager)target);
		// A gradient texture (a gauge's) paints through a blank mask of its size onto a texture widget on its object.
		GradientTexture gradient = target as GradientTexture;
		if (gradient != null && gradient.target == null)
		{
			gradient.maskTexture = new Texture2D(gradient.textureSize, gradient.textureSize);
			gradient.target = gradient.gameObject;
			gradient.gameObject.AddComponent<UITexture>();
		}
		// A part whose code switches its own collider (this.collider: a consumable, the pacing bar) has a box, as a
		// button's.
		Component own = target as Component;
		if (own != null && own.GetComponent<Collider>() == null && OwnCollider(own.GetType()))
			own.gameObject.AddComponent<BoxCollider>();
	}

	static bool OwnCollider(Type t)
	{
		OpCode last = OpCodes.Nop;
		foreach (Tuple<MethodBase, OpCode, int> ins in Instructions(t))
		{
			if (last == OpCodes.Ldarg_0 && ins.Item2 == OpCodes.Call && ins.Item1.Module.ResolveMethod(ins.Item3, Generic(t), Generic(ins.Item1)).Name == "get_collider")
				return true;
			last = ins.Item2;
		}
		return false;
	}

	// A blank animation manager holds, as the editor's always do, an animation that runs and ends: a fade whose
	// tween plays once (a short while) and tells the fade when it has finished. The code plays it.
	static void Animate(UIAnimations.UIAnimationManager manager)
	{
		if (manager.animationsInfo.Length > 0 || manager.syncManagers.Length > 0)
			return;
		GameObject go = Child(manager.gameObject, "fade");
		go.SetActive(false);
		UIAnimations.UIAnimationFade fade = go.AddComponent<UIAnimations.UIAnimationFade>();
		TweenAlpha tween = go.AddComponent<TweenAlpha>();
		tween.duration = 0.2f;
		tween.enabled = false;
		tween.onFinished.Add(new EventDelegate(fade, "NotifyAnimationFinished"));
		Set(fade, "tweenAlphaAnim", tween);
		fade.autoPlay = false;
		fade.tweenOnceAnimations = new UITweener[] { tween };
		fade.frameOnceAnimations = new UIAnimations.UIAnimationFrame[0];
		manager.animationsInfo = new[] { new UIAnimations.UIAnimationManager.AnimationInfo { animations = fade } };
		manager.autoPlay = false;
		go.SetActive(true);
	}

	// The status bar's credit icons: one for each credit that the player can hold (the ten of GameInfo), each with
	// the animations that the credit manager switches on and off on it (a colour frame, a fade, and a move below it);
	// both of the manager's animation managers play every icon's fade and move together, so a change of credits
	// ends when the switched-on icons' tweens end.
	static Credit[] Credits(CreditManager manager)
	{
		Credit[] credits = new Credit[10];
		List<UIAnimations.UIAnimationManager.AnimationInfo> animations = new List<UIAnimations.UIAnimationManager.AnimationInfo>();
		for (int i = 0; i < credits.Length; i++)
		{
			credits[i] = (Credit)Blank(manager, typeof(Credit), "credit" + i, 3);
			GameObject icon = credits[i].gameObject;
			On(icon, typeof(UIAnimations.UIColorAnimation));
			foreach (Component animation in new[] { On(icon, typeof(UIAnimations.UIAnimationFade)),
				icon.GetComponentInChildren<UIAnimations.UIAnimationMove>() ?? On(Child(icon, "move"), typeof(UIAnimations.UIAnimationMove)) })
			{
				// Played by the managers only, each on its own tween, whose end the editor wires to it.
				UIAnimations.UIAnimation played = (UIAnimations.UIAnimation)animation;
				UITweener tween = (UITweener)GetField(played, animation is UIAnimations.UIAnimationFade ? "tweenAlphaAnim" : "tweenPosAnim");
				played.autoPlay = false;
				played.tweenOnceAnimations = new[] { tween };
				EventDelegate.Add(tween.onFinished, new EventDelegate(played, "NotifyAnimationFinished"));
				animations.Add(new UIAnimations.UIAnimationManager.AnimationInfo { animations = played, isSimultaneous = true });
			}
		}
		foreach (string field in new[] { "increaseEnAnim", "decreaseEnAnim" })
		{
			UIAnimations.UIAnimationManager player = (UIAnimations.UIAnimationManager)GetField(manager, field);
			player.animationsInfo = animations.ToArray();
			player.syncManagers = new UIAnimations.UIAnimationManager.UIManagerInfo[0];
		}
		return credits;
	}

	// The object's part of the type: the one it holds, else a new one, filled.
	static Component On(GameObject go, Type type)
	{
		Component part = go.GetComponent(type);
		if (part == null)
			Fill(part = go.AddComponent(type), 2);
		return part;
	}

	// A string is empty, an array or list has no items, a [Serializable] class is new (and filled); on a
	// prefab, a game object or a component that a [SerializeField] wires is a child of the field's name (filled
	// to the depth left); a public reference (an optional part, such as an animation) stays
	// empty, but for a widget and an item prefab.
	public static object Blank(Component owner, Type type, string name, int depth)
	{
		if (type == typeof(string))
			return string.Empty;
		// An array of entries that the code looks up by an enum (an entry's first field, its type) holds one for each value.
		FieldInfo key = type.IsArray ? type.GetElementType().GetFields().FirstOrDefault() : null;
		if (key != null && key.Name == "type" && key.FieldType.IsEnum && type.GetElementType().IsDefined(typeof(SerializableAttribute), false) && type.GetElementType().GetConstructor(Type.EmptyTypes) != null)
		{
			Array entries = Enum.GetValues(key.FieldType);
			Array array = Array.CreateInstance(type.GetElementType(), entries.Length);
			for (int i = 0; i < entries.Length; i++)
			{
				object entry = Blank(owner, type.GetElementType(), name, depth);
				key.SetValue(entry, entries.GetValue(i));
				array.SetValue(entry, i);
			}
			return array;
		}
		// An array of entries keyed by a data id (an "XElem" whose first field is "id") holds the entries of the
		// game's data file of X (Conf/Management/xs), their string fields of the same names as the file has them.
		string data = key != null && key.Name == "id" && type.GetElementType().Name.EndsWith("Elem")
			? Path.Combine(Host.ResourcesPath, "Conf/Management", type.GetElementType().Name.Replace("Elem", "s").ToLowerInvariant() + ".json") : null;
		if (data != null && File.Exists(data) && type.GetElementType().GetConstructor(Type.EmptyTypes) != null)
		{
			using (JsonDocument conf = JsonDocument.Parse(File.ReadAllText(data)))
			{
				JsonElement[] items = conf.RootElement.EnumerateObject().First().Value.EnumerateArray().ToArray();
				Array array = Array.CreateInstance(type.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++)
				{
					object entry = Activator.CreateInstance(type.GetElementType());
					foreach (FieldInfo f in type.GetElementType().GetFields())
					{
						JsonElement value;
						if (f.FieldType == typeof(string))
							f.SetValue(entry, items[i].TryGetProperty(f.Name, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : string.Empty);
					}
					array.SetValue(entry, i);
				}
				return array;
			}
		}
		if (type.IsArray)
			return Items(owner, type.GetElementType(), name, depth);
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			return Activator.CreateInstance(type);
		// The inspector's list of consumable visuals: one for each consumable of the game's data, matched by id.
		if (type == typeof(UIConsumables))
		{
			UIConsumables consumables = new UIConsumables();
			List<UIConsumable> elems = new List<UIConsumable>();
			foreach (FootballManagement.ConsumableType kind in Enum.GetValues(typeof(FootballManagement.ConsumableType)))
			{
				foreach (FootballManagement.ConsumableData consumable in FootballManagement.ManagementDataManager.GetInstance().GetConsumablesByType(kind))
				{
					UIConsumable elem = new UIConsumable();
					Set(elem, "iD", consumable.ID);
					Set(elem, "spriteName", string.Empty);
					elems.Add(elem);
				}
			}
			Set(consumables, "elems", elems.ToArray());
			return consumables;
		}
		if (type.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
			&& type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
		{
			object value = Activator.CreateInstance(type);
			if (depth > 0)
				Fill(value, depth - 1);
			return value;
		}
		if (owner == null || depth <= 0)
			return null;
		if (type == typeof(GameObject))
		{
			// An item prefab (a field "...Prefab", a prefab of its own) carries the parts that its owner's code gets
			// from objects (a collider as a box), each with its widgets. It is an asset, not a child of its owner (a
			// grid's clean-up of its items would destroy it).
			GameObject go = name.EndsWith("Prefab") ? Host.NewPrefab(name) : Child(owner.gameObject, name);
			List<Type> parts = new List<Type>();
			foreach (Tuple<MethodBase, string, int> call in name.EndsWith("Prefab") ? Calls(owner.GetType()) : new Tuple<MethodBase, string, int>[0])
				parts.Add(call.Item1.Name == "GetComponent" && call.Item1.IsGenericMethod ? call.Item1.GetGenericArguments()[0]
					: call.Item1.Name == "get_collider" ? typeof(BoxCollider) : typeof(Transform));
			foreach (Type part in parts)
				if (typeof(Component).IsAssignableFrom(part) && !part.IsAbstract && part != typeof(Transform) && go.GetComponent(part) == null)
					Fill(go.AddComponent(part), 2);
			return go;
		}
		// An asset (ScriptableObject) is blank, filled as a part.
		if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
		{
			ScriptableObject asset = ScriptableObject.CreateInstance(type);
			Fill(asset, depth - 1);
			return asset;
		}
		// A collider is a box (as a button's is).
		if (type == typeof(Collider))
			type = typeof(BoxCollider);
		if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Component) && type != typeof(MonoBehaviour))
		{
			GameObject child = Child(owner.gameObject, name);
			Type widget = typeof(UIWidget).IsAssignableFrom(type) ? null : Widget(type);
			if (widget != null)
				child.AddComponent(widget);
			Component part = child.AddComponent(type);
			// A part whose code reads its own collider (a shop button) has a box.
			if (Calls(type).Any(c => c.Item1.Name == "get_collider") && child.GetComponent<Collider>() == null)
				child.AddComponent<BoxCollider>();
			Fill(part, depth - 1);
			foreach (Type got in ItemParts(owner, name))
				if (typeof(Component).IsAssignableFrom(got) && !got.IsAbstract && child.GetComponent(got) == null)
					Fill(child.AddComponent(got), depth - 1);
			foreach (Type got in ItemParts(part, "^"))
				if (typeof(Component).IsAssignableFrom(got) && !got.IsAbstract && owner.GetComponent(got) == null)
					owner.gameObject.AddComponent(got);
			// A blank renderer draws with a blank material (missing art).
			if (part is Renderer)
				((Renderer)part).sharedMaterial = new Material((Shader)null) { name = name };
			// A selector holds its options on its grid: one blank option (a widget with a collider, as it reads each).
			if (part is UIOptionSelector)
			{
				GameObject option = Child(((UIGrid)GetField(part, "grid")).gameObject, "option");
				option.AddComponent<UIWidget>();
				option.AddComponent<BoxCollider>();
			}
			// A popup of nations, continents or leagues holds what its pages pick from, named as they read the selection.
			if (part is UIPopupGrid)
				Picks((UIPopupGrid)part, name);
			// A grid filler's item holds the parts that its own code or its owner's gets from an item it adds; its
			// grid holds the parts that an item's code gets from its parent.
			if (part is UIGridFiller)
			{
				foreach (Type item in Gets(type, "AddElem").Concat(Gets(owner.GetType(), "AddElem")).Distinct())
				{
					// One of each: the item prefab may hold it already, from its owner's own code.
					GameObject elem = (GameObject)GetField(part, "elemPrefab");
					if (elem.GetComponent(item) == null)
						Fill(elem.AddComponent(item), depth - 1);
					foreach (Type parent in Gets(item, "get_parent"))
						((Component)GetField(part, "grid")).gameObject.AddComponent(parent);
				}
			}
			return part;
		}
		return null;
	}

	// A flag for each country of the game's data by its id (and its hash, as the agent search reads it), in a pool that a page renames to the countries it lists
	// (fill); a continent for each confederation as ContractConverter names it; a league for each division level
	// by its level, 1 to 5 (the agent search's street leagues are 4 and 5); a team popup's item (a club that the
	// agent search adds) is a team, and the popup shows no copy of its pick (the club's id is not serialized).
	static void Picks(UIPopupGrid popup, string name)
	{
		if (name.StartsWith("nation"))
		{
			Set(popup.Grid, "fill", true);
			foreach (FootballManagement.Country country in FootballManagement.ManagementDataManager.GetInstance().GetCountries().Values)
			{
				UIFlagElems flag = Pick(popup, country.Data.ID).AddComponent<UIFlagElems>();
				Fill(flag, 1);
				Set(flag, "id", country.Data.ID);
				Set(flag, "hashCode", country.Data.HashCode);
			}
		}
		else if (name.StartsWith("continent"))
		{
			foreach (FootballManagement.FootballConfederation confederation in Enum.GetValues(typeof(FootballManagement.FootballConfederation)))
				Pick(popup, ContractConverter.ConfederationConverter(confederation));
		}
		else if (name.StartsWith("league"))
		{
			for (int level = 1; level <= 5; level++)
				Set(Pick(popup, level.ToString()).AddComponent<UILeagueElem>(), "leagueLevel", level);
		}
		else if (name.StartsWith("team"))
		{
			GameObject team = (GameObject)GetField(popup.Grid, "elemPrefab");
			team.AddComponent<BoxCollider>();
			Fill(team.AddComponent<UITeamElem>(), 1);
			Set(popup, "selectedPosition", null);
		}
		// The selection shown is a copy of the first item, as the popup shows a selection.
		List<GameObject> items = (List<GameObject>)GetField(popup.Grid, "elemsGameObject");
		if (items.Count > 0)
		{
			GameObject shown = (GameObject)UnityEngine.Object.Instantiate(items[0]);
			shown.name = items[0].name;
			shown.transform.parent = popup.transform;
			Set(popup, "selected", shown);
		}
	}

	// An item of the popup with a collider (as a button's).
	static GameObject Pick(UIPopupGrid popup, string name)
	{
		GameObject item = Child(popup.Grid.RealGrid.gameObject, name);
		item.AddComponent<BoxCollider>();
		((List<GameObject>)GetField(popup.Grid, "elemsGameObject")).Add(item);
		return item;
	}

	// An array has no items, but on a prefab an array of game objects that the class indexes by its own constants
	// (PAGE_IDX_...) holds a blank one for each index they name.
	static Array Items(Component owner, Type element, string name, int depth)
	{
		int count = 0;
		if (owner != null && depth > 0 && element == typeof(GameObject))
		{
			foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
				if (f.IsLiteral && f.FieldType == typeof(int) && f.Name.Contains("_IDX_"))
					count = Math.Max(count, (int)f.GetValue(null) + 1);
		}
		Array items = Array.CreateInstance(element, count);
		for (int i = 0; i < count; i++)
			items.SetValue(Child(owner.gameObject, name + i), i);
		return items;
	}

	// The fields that the code of a class other than theirs (and its subclasses) reads, or that their class hands to an
	// object that it creates (the end recap page's info box to its UIEndTraining view): the parts that the editor wires.
	static HashSet<FieldInfo> readElsewhere;
	static HashSet<FieldInfo> ReadElsewhere()
	{
		if (readElsewhere == null)
		{
			readElsewhere = new HashSet<FieldInfo>();
			List<FieldInfo> arguments = new List<FieldInfo>();
			OpCode last = OpCodes.Nop;
			foreach (Type t in typeof(UIMenu.IMenuContent).Assembly.GetTypes())
				foreach (Tuple<MethodBase, OpCode, int> ins in Instructions(t))
				{
					FieldInfo loaded = ins.Item2 == OpCodes.Ldfld ? ins.Item1.Module.ResolveField(ins.Item3, Generic(t), Generic(ins.Item1)) : null;
					if (loaded != null && loaded.DeclaringType != t && !t.IsSubclassOf(loaded.DeclaringType))
						readElsewhere.Add(loaded);
					if (ins.Item2 == OpCodes.Newobj && !typeof(Delegate).IsAssignableFrom(ins.Item1.Module.ResolveMethod(ins.Item3, Generic(t), Generic(ins.Item1)).DeclaringType))
						readElsewhere.UnionWith(arguments);
					if (loaded != null && last == OpCodes.Ldarg_0)
						arguments.Add(loaded);
					else if (ins.Item2 != OpCodes.Ldarg_0)
						arguments.Clear();
					last = ins.Item2;
				}
		}
		return readElsewhere;
	}

	// The parts that the type's code gets (GetComponent<T>) from the object that a call of the method gives (a grid
	// item that it has just added with AddElem, its parent with get_parent).
	static IEnumerable<Type> Gets(Type t, string method)
	{
		// The code of the type and of its bases (a page's base fills the grid: the end-of-day recap's match list).
		for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			bool got = false;
			foreach (Tuple<MethodBase, string, int> call in Calls(t))
			{
				if (got && call.Item1.Name == "GetComponent" && call.Item1.IsGenericMethod)
					yield return call.Item1.GetGenericArguments()[0];
				got = call.Item1.Name == method || (got && call.Item1.Name == "get_gameObject");
			}
		}
	}

	/// <summary>Sets up what the editor holds for a first-scene object (before its Awake).</summary>
	public static void SetUp(GameObject go, List<GameObject> scene)
	{
		// The scene's components that the game finds by id (StaticConf.GameComponentsID): the objects of the scene of that name.
		GameObject configurator = scene == null ? null : scene.Find(o => o.GetComponent<GameComponentsConfigurator>() != null);
		if (configurator != null && Array.Exists(typeof(StaticConf.GameComponentsID).GetFields(), id => (int)id.GetValue(null) == go.name.GetHashCode()))
			configurator.GetComponent<GameComponentsConfigurator>().AddGameComponent(go.name, go);
		// A script's public reference to a script of its own object (the scheduler's batch repository) is wired to it.
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
			foreach (FieldInfo field in script.GetType().GetFields())
				if (typeof(MonoBehaviour).IsAssignableFrom(field.FieldType) && field.GetValue(script) == null && go.GetComponent(field.FieldType) != null && go.GetComponent(field.FieldType) != script)
					field.SetValue(script, go.GetComponent(field.FieldType));
		// The menu player's idle clips, one for each of its MenuAnimations, are blank art.
		if (go.name == "PlayerMenuManager")
			Set(go.GetComponent<PlayerMenuAnimation>(), "idleClip", Array.ConvertAll(Enum.GetNames(typeof(PlayerMenuAnimation.MenuAnimations)), n => new AnimationClip { name = n }));
		if (go.name == "MenuContentInitializer")
		{
			Set(go.GetComponent<MenuContentInitializer>(), "scene_id", Application.loadedLevelName == "Game" ? MenuContentInitializer.COMMAND_SCENE_ID.GAME : MenuContentInitializer.COMMAND_SCENE_ID.MENU);
			// The atlases that the scene keeps loaded (Resources/Scenes/SceneAtlases.json lists them by scene), each
			// a reference to the atlas of the screen's resolution (UIProduct reads its name).
			Set(go.GetComponent<MenuContentInitializer>(), "sceneAtlas", Atlases(go, "Scenes/SceneAtlases.json", Application.loadedLevelName, true));
			// The pages that the scene itself holds under UI Root (no table names them; Resources/Scenes/ScenePages.json
			// lists them by scene), which the initializer initializes.
			using (JsonDocument conf = JsonDocument.Parse(File.ReadAllText(Path.Combine(Host.ResourcesPath, "Scenes/ScenePages.json"))))
			{
				JsonElement ids;
				GameObject uiRoot = scene.Find(o => o.name == "UI Root");
				List<UIMenu.IMenuContent> pages = new List<UIMenu.IMenuContent>();
				if (conf.RootElement.TryGetProperty(Application.loadedLevelName, out ids))
					foreach (JsonElement id in ids.EnumerateArray())
						pages.Add(Page(uiRoot, PageClass(id.GetString()), id.GetString()));
				// The UI's camera, under UI Root, takes the touches (NGUI's UICamera); a page's 2D camera is that camera.
				Camera camera = uiRoot.GetComponentInChildren<Camera>(true) ?? Child(uiRoot, "Camera").AddComponent<Camera>();
				if (camera.GetComponent<UICamera>() == null)
					camera.gameObject.AddComponent<UICamera>();
				foreach (UIMenu.IMenuContent page in pages)
					foreach (FieldInfo field in page.GetType().GetFields())
						if (field.FieldType == typeof(Camera) && field.GetValue(page) == null)
							field.SetValue(page, camera);
				Set(go.GetComponent<MenuContentInitializer>(), "menuContents", pages.ToArray());
			}
		}
		// The Game scene's light, which the scene's shading hands to ShadingCenter (a script of the scene that the
		// sources do not hold); the reward's player view moves it.
		if (go.name == "MainLight")
			ShadingCenter.Instance.mainLight = go.transform;
		if (go.name == "MainCamera")
		{
			go.tag = "MainCamera";
			go.AddComponent<Camera>();
			// The Game scene's camera holds its commentary shots (CommentaryCameraBehavior plays one of its clips),
			// blank art.
			// It stands behind the pitch's centre spot, looking down at it from the southern side (the still camera
			// behaviours, whose moves do not ship, leave it there).
			if (Application.loadedLevelName == "Game")
			{
				go.AddComponent<Animation>().AddClip(new AnimationClip { name = "commentary" }, "commentary");
				go.transform.position = new Vector3(-12f, 8f, 0f);
				go.transform.rotation = Quaternion.LookRotation(-go.transform.position);
			}
		}
		// The power-up pages' gauge camera, on when a gauge shows, and their gauges: a pivot that the curve gauge turns, holding
		// the sprite that the power gauge fills.
		if (go.name == "CameraGauge")
			go.AddComponent<Camera>().enabled = false;
		if (go.GetComponent<Gauge3D>() != null)
		{
			GameObject pivot = Child(go, "pivot");
			Set(go.GetComponent<Gauge3D>(), "pivot", pivot.transform);
			Set(go.GetComponent<Gauge3D>(), "sprite", Child(pivot, "sprite").AddComponent<UISprite>());
		}
		// The input direction's arrow prefab: a blend-shaped arrow of blank meshes and material.
		if (go.name == "InputDirection")
		{
			GameObject arrow = Host.NewPrefab("DirectionViewer");
			arrow.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
			SimpleBlendshape blend = arrow.AddComponent<SimpleBlendshape>();
			Set(blend, "filter", arrow.AddComponent<MeshFilter>());
			Set(blend, "meshStart", new Mesh { name = "arrowStart" });
			Set(blend, "meshEnd", new Mesh { name = "arrowEnd" });
			Set(blend, "material", new Material((Shader)null));
			Set(go.GetComponent<InputDirectionViewer>(), "directionViewer", arrow);
			// The scene's drag sensibility: the arrow grows as far as the finger drags on the pitch, to its 7 m (at the
			// script's 0.1 a full shot took a 67 m drag).
			Set(go.GetComponent<InputDirectionViewer>(), "sensibility", 1f);
		}
		// The field's teams run at their speed: a player's acceleration reaches it in a second (blank, the AI's players
		// never moved, and a pass to a teammate was never taken).
		if (go.name == "SoccerPlayingField")
		{
			SoccerPlayingField field = go.GetComponent<SoccerPlayingField>();
			field.debugFont = new Font();
			field.entityTeam1.accelerationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
			field.entityTeam2.accelerationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
		}
		// The trail that shows a training's course through its targets: the curve sampled 50 times, drawn by a trail
		// that moves a point a tick and lasts a second at its end.
		if (go.name == "TrajectoryTrail")
		{
			Set(go.GetComponent<TrajectoryCalculator>(), "trail", Child(go, "trail").AddComponent<TrailRenderer>());
			Set(go.GetComponent<TrajectoryCalculator>(), "step", 0.02f);
			Set(go.GetComponent<TrajectoryCalculator>(), "trailSpeed", 1);
			Set(go.GetComponent<TrajectoryCalculator>(), "rate", 1f);
		}
		// The ball entrance's minigame (the control training's) at the game's own speed whatever its difficulty, failed
		// after 10 s.
		if (go.name == "MinigameManager")
		{
			go.GetComponent<MinigameManager>().timeScaleDifficultyBased = AnimationCurve.Linear(0f, 1f, 1f, 1f);
			go.GetComponent<MinigameManager>().minigameTimeout = 10f;
		}
		if (go.name == "TrainingWatchers")
		{
			TrainingWatcherComponents watchers = go.GetComponent<TrainingWatchers>().trainingWatcherComponents;
			foreach (FieldInfo field in typeof(TrainingWatcherComponents).GetFields())
				field.SetValue(watchers, Child(go, field.Name).AddComponent(field.FieldType));
		}
		// The game scene's setup components: the objects of the scene with the scripts of the fields' types.
		if (go.name == "GameInitializer")
		{
			GameSetupComponents components = go.GetComponent<GameInitializer>().setupComponents;
			foreach (FieldInfo field in typeof(GameSetupComponents).GetFields())
			{
				GameObject part = scene.Find(o => o.GetComponent(field.FieldType) != null);
				field.SetValue(components, part == null ? null : part.GetComponent(field.FieldType));
			}
		}
		// The stadium's sound takes the four sources on its object: background, delayed and two crowds.
		for (int i = go.name == "Stadium" ? 1 : 4; i < 4; i++)
			go.AddComponent<AudioSource>();
		if (go.name != "SoccerBaker")
			return;
		// The bakers render through the camera on their object; the settings are the four bakes the game names,
		// each onto a blank texture of 1 x 1 (the size of the blank art). The shirt number writes six texts.
		go.AddComponent<Camera>();
		SoccerBaker baker = go.GetComponent<SoccerBaker>();
		TextMesh[] texts = new TextMesh[6];
		for (int i = 0; i < texts.Length; i++)
		{
			GameObject text = Child(go, "text" + i);
			text.AddComponent<MeshRenderer>();
			texts[i] = text.AddComponent<TextMesh>();
		}
		baker.bakingSettings = new[]
		{
			Bake(StaticConf.Baking.BakingSettings.TeammatesShirt, new TextMesh[0]),
			Bake(StaticConf.Baking.BakingSettings.OpponentsShirt, new TextMesh[0]),
			Bake(StaticConf.Baking.BakingSettings.PlayerShoes, new TextMesh[0]),
			Bake(StaticConf.Baking.BakingSettings.ShirtNumber, texts),
		};
		baker.mask = new Texture[0];
		baker.normals = new Texture[0];
	}

	static BakingSetting Bake(string id, TextMesh[] texts)
	{
		return new BakingSetting
		{
			id = id, bakeMesh = new Mesh { name = id }, bakeMaterial = new Material((Shader)null) { name = id }, textMeshes = texts,
			renderTextureWidth = 1, renderTextureHeight = 1,
		};
	}

	// A stadium prefab (Stadiums/<id>, named by the id): its Stadium script with its scene effects' id (its own, as the
	// files under Resources/Scenes/sceneEffectsRef name them), the ground's box and the markers of a
	// 104 x 68 pitch along x, the north end at x = 52 (no crowd, shield, bench or ambient looks, which are optional);
	// the ambient prefab holds its StadiumAmbient.
	static GameObject Stadium(string path)
	{
		GameObject root = Host.NewPrefab(path.Substring(path.IndexOf('/') + 1));
		if (path == StaticConf.Stadiums.StadiumAmbientPrefab)
		{
			Fill(root.AddComponent<StadiumAmbient>(), 0);
			return root;
		}
		global::Stadium stadium = root.AddComponent<global::Stadium>();
		Fill(stadium, 0);
		Set(stadium, "effectsID", root.name);
		// The ground's box has its top face at y = 0, where the ball's physics and prediction take the floor.
		BoxCollider ground = Child(root, "ground").AddComponent<BoxCollider>();
		ground.center = new Vector3(0f, -0.5f, 0f);
		ground.size = new Vector3(120f, 1f, 80f);
		stadium.ground = ground.transform;
		Set(stadium, "north", End(root, "north", 52f));
		Set(stadium, "south", End(root, "south", -52f));
		return root;
	}

	// One end of the pitch at x = end: the corner flags, the goal 7.32 wide along z and 2.44 high, 2 deep.
	static global::Stadium.Info End(GameObject root, string name, float end)
	{
		Func<string, float, float, float, Transform> at = (marker, x, y, z) =>
		{
			Transform t = Child(root, name + marker).transform;
			t.localPosition = new Vector3(x, y, z);
			return t;
		};
		float depth = end + Mathf.Sign(end) * 2f;
		return new global::Stadium.Info
		{
			cornerFlagL = at("CornerFlagL", end, 0f, 34f), cornerFlagR = at("CornerFlagR", end, 0f, -34f),
			goalPostBL = at("GoalPostBL", end, 0f, 3.66f), goalPostBR = at("GoalPostBR", end, 0f, -3.66f),
			goalPostTL = at("GoalPostTL", end, 2.44f, 3.66f), goalPostTR = at("GoalPostTR", end, 2.44f, -3.66f),
			goalPostDepthBL = at("GoalPostDepthBL", depth, 0f, 3.66f), goalPostDepthBR = at("GoalPostDepthBR", depth, 0f, -3.66f),
			goalCenter = at("GoalCenter", end, 1.22f, 0f), GoalArea = new Vector2(5.5f, 18.3f),
		};
	}

	// The ball that the TagBag names (a football of 0.43 kg and 0.11 m with its forces and prediction, blank art)
	// and the selectors: the ball's (a centre and two circles) and the mate's.
	static GameObject Ball(string path)
	{
		GameObject root = Host.NewPrefab(path.Substring(path.IndexOf('/') + 1));
		if (root.name == "BallSelector")
		{
			BallSelectorController selector = root.AddComponent<BallSelectorController>();
			selector.centerComponent = Child(root, "center");
			selector.circle_1 = Child(root, "circle_1");
			selector.circle_2 = Child(root, "circle_2");
			// Each part is drawn (blank art), as the selector shows and hides them.
			foreach (GameObject part in new[] { selector.centerComponent, selector.circle_1, selector.circle_2 })
				part.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = part.name };
			return root;
		}
		// The arrow over the teammate who takes a pass (SetupSchemaCommand.AddMateSelector): its drawn geometry.
		if (root.name == "MateSelector")
		{
			GameObject geometry = Child(root, "geometry");
			geometry.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "geometry" };
			root.AddComponent<MateSelector>().geometry = geometry.transform;
			return root;
		}
		// The tackle QTE's ball: its clip's holder ("Animation") moves the shaded ball ("Ball_Animated") that the user taps.
		if (root.name == "BallTackleQTE")
		{
			GameObject holder = Child(root, "Animation");
			holder.AddComponent<Animation>();
			Football(Child(holder, "Ball_Animated")).AddComponent<MeshShading>();
			return root;
		}
		// On the Ball layer, where the shot's touch looks for it (SphereTouchDetector).
		root.layer = LayerMask.NameToLayer("Ball");
		// Its prefab settings: a bounce scales the spin by a factor and divides it back (0 made the ball NaN), and the
		// prediction runs the shot's flight for 400 frames (the script's 10 ended it a third of a second out).
		Football(root).AddComponent<BallForcesSystem>().onCollisionSpinAdjFactor = 1f;
		root.AddComponent<BallPrediction>().maxFramePredict = 400;
		return root;
	}

	static GameObject Football(GameObject ball)
	{
		ball.AddComponent<Rigidbody>().mass = 0.43f;
		ball.AddComponent<SphereCollider>().radius = 0.11f;
		ball.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "ball" };
		ball.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "ball" };
		return ball;
	}

	static GameObject TackleQtePart(string name)
	{
		GameObject part = Host.NewPrefab(name);
		if (name.EndsWith("Collider"))
			part.AddComponent<CapsuleCollider>().isTrigger = true;
		return part;
	}

	// The commentary's line that the TagBag pools: a CommentaryItem with its widgets (team backgrounds, icon, text,
	// minute).
	static GameObject CommentaryItem()
	{
		GameObject root = Host.NewPrefab("CommentaryItem");
		root.AddComponent<UIWidget>();
		Fill(root.AddComponent<CommentaryItem>(), 2);
		return root;
	}

	// A training's pole that the TagBag pools: its managed object and the highlight of its drawn part (blank art).
	static GameObject Pole()
	{
		GameObject root = Host.NewPrefab("Pole");
		root.AddComponent<TrainingManagedPole>();
		root.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "pole" };
		root.AddComponent<InstantHighlight>().goWithRender = root;
		return root;
	}

	static GameObject Footballer(string name)
	{
		GameObject root = Host.NewPrefab(name);
		// The rig's clips play on its Animation (blank art: the motion and contacts that the code reads).
		Animation clips = root.AddComponent<Animation>();
		foreach (AnimationClip clip in RigClips())
			clips.AddClip(clip, clip.name);
		PlayerConfiguration conf = root.AddComponent<PlayerConfiguration>();
		PlayerRenderersCtrl renderers = root.AddComponent<PlayerRenderersCtrl>();
		Set(conf, "playerRenderersCtrl", renderers);
		Set(renderers, "renderersGroups", new PlayerRenderersCtrl.PlayerRenderers[0]);

		conf.bodyRenderer = Part(root, "body", true);
		conf.headRenderer = Part(root, "head", true);
		conf.shoesRenderer = Part(root, "shoes", false);
		conf.skinRenderer = Part(root, "skin", false);
		conf.hairRenderer = Part(root, "hair", false);
		conf.hairRenderer.gameObject.AddComponent<LodSkinnedMesh>().lodMeshes = new Mesh[1];
		conf.numberRenderer = Part(root, "number", false);
		conf.combinedSkinnedRenderer = Part(root, "combined", false);
		conf.combinedSkinnedRenderer.gameObject.AddComponent<LodSkinnedMesh>().lodMeshes = new Mesh[1];
		conf.combinedNoSkinnedRenderer = Child(root, "combinedNoSkin").AddComponent<MeshRenderer>();
		conf.combinedNoSkinnedRenderer.gameObject.AddComponent<MeshFilter>();
		conf.combinedNoSkinnedRenderer.gameObject.AddComponent<LodMesh>().lodMeshes = new Mesh[1];
		conf.hairNoSkinRenderer = Child(root, "hairNoSkin").AddComponent<MeshRenderer>();
		conf.hairNoSkinRenderer.gameObject.AddComponent<MeshFilter>();
		conf.hairNoSkinRenderer.gameObject.AddComponent<LodMesh>().lodMeshes = new Mesh[1];
		conf.combinedNoSkinnedRenderer.sharedMaterial = new Material((Shader)null);
		conf.hairNoSkinRenderer.sharedMaterial = new Material((Shader)null);
		conf.centerTarget = Child(root, "center").transform;
		conf.targetWaist = Child(root, "waist").transform;
		conf.targetHead = Child(root, "headTarget").transform;
		// Its motion, as the editor's rig: the animation player, the queue with the rig's bones, the path finder with
		// its run, and the pelvis collider (a box) whose events the AI listens to.
		root.AddComponent<SoccerPlayerAnimation>();
		AnimationQueue queue = root.AddComponent<AnimationQueue>();
		queue.rigRoot = Child(root, "rig").transform;
		foreach (FieldInfo f in typeof(AnimationQueue).GetFields())
			if (f.FieldType == typeof(Transform) && f.GetValue(queue) == null)
				f.SetValue(queue, Child(queue.rigRoot.gameObject, f.Name).transform);
		root.AddComponent<PathFinder>().movementBehaviors.Add(new MovementBehavior { movementAnimation = "LodA_Run" });
		GameObject pelvis = Child(root, "pelvis");
		pelvis.AddComponent<ColliderEventDispatcher>();
		pelvis.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.3f);
		// The bones that the QTE clips move: the pelvis joint, and the target that the ball is held at.
		Child(root, "jt_pelvis");
		Child(root, "target");
		return root;
	}

	// The footballer rig's clips: a run and the sidesteps that PathFinder names, and a kick off each foot whose contact
	// is 0.7 m ahead at 0.4 s. The mover (rig/mover) carries a clip's root movement; a clip that ends in a contact
	// holds in the target (rig/target) the contact point and in its scale the contact frame (at 120 frames a second)
	// and the contact type (1, a kick), from which AnimationQueue adds the clip's contact event (TouchBall).
	public static AnimationClip[] RigClips()
	{
		return new[] {
			RigClip("LodA_Run_RL", 0.3f, new Vector3(0f, 0f, 2.1f)), RigClip("LodA_Run_LR", 0.3f, new Vector3(0f, 0f, 2.1f)),
			RigClip("LodA_SideMovement_RL", 0.3f, new Vector3(-0.5f, 0f, 0f)), RigClip("LodA_SideMovement_LR", 0.3f, new Vector3(0.5f, 0f, 0f)),
			RigClip("LodA_KickT1C01_LL", 0.8f, new Vector3(0f, 0f, 0.6f), 0.4f, new Vector3(0.15f, 0.11f, 0.7f)),
			RigClip("LodA_KickT1C01_RR", 0.8f, new Vector3(0f, 0f, 0.6f), 0.4f, new Vector3(-0.15f, 0.11f, 0.7f)) };
	}

	static AnimationClip RigClip(string name, float length, Vector3 move, float contactTime = 0f, Vector3 contact = default(Vector3))
	{
		AnimationClip clip = new AnimationClip { name = name };
		clip.SetCurve("rig/mover", typeof(Transform), "localPosition.x", AnimationCurve.Linear(0f, 0f, length, move.x));
		clip.SetCurve("rig/mover", typeof(Transform), "localPosition.z", AnimationCurve.Linear(0f, 0f, length, move.z));
		if (contactTime > 0f)
		{
			foreach (var value in new[] { ("localPosition.x", contact.x), ("localPosition.y", contact.y), ("localPosition.z", contact.z), ("localScale.x", contactTime * 120f), ("localScale.y", 1f) })
				clip.SetCurve("rig/target", typeof(Transform), value.Item1, AnimationCurve.Linear(0f, value.Item2, length, value.Item2));
		}
		return clip;
	}

	// A skinned part with a blank mesh and material; a blend-shaped part also has its Blendshaper and LOD.
	static SkinnedMeshRenderer Part(GameObject root, string name, bool blendShaped)
	{
		GameObject go = Child(root, name);
		SkinnedMeshRenderer renderer = go.AddComponent<SkinnedMeshRenderer>();
		// A blend-shaped part's mesh has the vertex of the blank base meshes that its shapes displace.
		renderer.sharedMesh = new Mesh { name = name, vertices = new Vector3[blendShaped ? 1 : 0] };
		renderer.sharedMaterial = new Material((Shader)null);
		go.AddComponent<SkinnedMeshShading>();
		if (blendShaped)
		{
			Blendshaper blendshaper = go.AddComponent<Blendshaper>();
			Set(blendshaper, "targetGameObject", go);
			Set(blendshaper, "targetRenderer", renderer);
			go.AddComponent<LodSkinnedMesh>().lodMeshes = new Mesh[1];
		}
		return renderer;
	}

	static GameObject Child(GameObject root, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = root.transform;
		return go;
	}

	static object GetField(object target, string field)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (f != null)
				return f.GetValue(target);
		}
		return null;
	}

	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}
}
