// Example start (plays the engine's part): the Bootstrap, Map and Battle scenes built in code, each component's
// serialized fields set as the scene file would, in an order that lets every Start find what it needs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Actions;
using Animations;
using Audio;
using Backgrounds;
using Backgrounds.Parallax;
using Battle.Events;
using Character;
using DefaultNamespace;
using Enemy;
using GameLoop;
using GameLoop.Suspicion;
using Map.Locations.Data;
using Map.Locations.Grid;
using Map.Locations.Grid.Locations.Grid;
using Map.View.Cards.Animations;
using Persistent;
using Scenes;
using Scenes.Scenes;
using TMPro;
using Unity.Cinemachine;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Utils;
using View;
using View.Arrow;
using View.Menu;
using View.TextTemplates;
using static Example.Assets;
using static Example.Build;

namespace Example
{
    // Stands in for Unity's PlayerInput: its action is on while the object is, and its events reach the scene.
    public class KeyBinding : MonoBehaviour
    {
        /// <summary>
        /// Enables and disables its InputAction together with the component. Handlers are attached
        /// to the action's performed event by whoever sets Action.
        /// </summary>
        public InputAction Action;
        private void OnEnable() => Action.Enable();
        private void OnDisable() => Action.Disable();
    }

    /// <summary>
    /// Registers the three scene builders and builds each scene's objects, prefabs included, in
    /// code.
    /// </summary>
    public static class SceneSetup
    {
        /// <summary>
        /// The grid is 5 columns by 6 rows; the spawn rows are 0 and Height - 1 = 5.
        /// </summary>
        public const int Width = 5, Height = 6;
        /// <summary>
        /// Besides being the cell prefab, this field tells Prefabs whether the prefabs have been
        /// built; Register clears it so each start builds new ones.
        /// </summary>
        private static GridCell cellPrefab;
        private static ActionCardView cardPrefab;
        private static ActionVariantView variantPrefab;
        private static Transform segmentPrefab;

        /// <summary>
        /// Clears the cached assets and prefabs, then registers Bootstrap, Map and Battle by name.
        /// Battle contains only the scene systems.
        /// </summary>
        public static void Register()
        {
            Assets.Forget();
            cellPrefab = null;
            Engine.AddScene("Bootstrap", BuildBootstrap);
            Engine.AddScene("Map", BuildMap);
            Engine.AddScene("Battle", () => SceneSystems(true));
        }

        /// <summary>
        /// Bootstrap gets a fade and a TransitionManager but no SceneLoader; its BootstrapLoader
        /// names Map as the scene to start.
        /// </summary>
        private static void BuildBootstrap()
        {
            SceneSystems(false);
            Go("BootstrapLoader").Add<BootstrapLoader>("startScene", "Map");
        }

        // Each scene's own fade and TransitionManager, which fades it in on start; Map and Battle load each other.
        private static void SceneSystems(bool loader)
        {
            // The fade is a CanvasGroup on a UI child, and TransitionManager fades it over 0.5 s.
            var sys = Go("SceneSystems");
            var fade = Ui("Fade", sys.transform).AddComponent<CanvasGroup>();
            sys.Add<TransitionManager>("fadeGroup", fade, "fadeDuration", 0.5f);
            // Only Map and Battle get a SceneLoader, with both scene names, so each can load the
            // other.
            if (loader)
                sys.Add<SceneLoader>("mapSceneName", "Map", "battleSceneName", "Battle");
        }

        /// <summary>
        /// Builds the whole Map scene: assets and prefabs first because fields below refer to them,
        /// then camera, event bus, templates, sound, UI, world and managers.
        /// </summary>
        private static void BuildMap()
        {
            // Both return early after the first call, so loading Map again reuses the same assets
            // and prefabs.
            Load();
            Prefabs();
            SceneSystems(true);
            var cam = Go("Main Camera").AddComponent<Camera>();
            // The camera sits 10 units behind the z = 0 plane on which the world objects stand.
            cam.transform.position = new Vector3(0, 0, -10);
            Go("EventBus").AddComponent<EventBus>();
            // One token per StatType, made from the lower-case name; for example, GOLD becomes
            // "<sprite name=gold>".
            Go("StatTemplates").Add<StatTemplateManager>("statToToken", Enum.GetValues<StatType>()
                .Select(s => new StatToToken { stat = s, token = $"<sprite name={s.ToString().ToLower()}>" }));
            var templates = Go("TextTemplates").AddComponent<TextTemplateManager>();
            // These tokens are appended to the manager's own tokens list after the component is
            // added.
            templates.tokens.Add(new TextTemplateManager.TextToken { token = "player", replace = "Player" });
            templates.tokens.Add(new TextTemplateManager.TextToken { token = "food", replace = "<sprite name=food>" });
            // Two players, with ids 0 and 1, each starting with 10 food, gold and wood.
            var players = new[] { Player(0), Player(1) };

            // Sound
            var audioGo = Go("Audio");
            var music = Source(audioGo, "Music", "theme");
            var firecrack = Source(audioGo, "Firecracker", "firecracker");
            // Started at build time, as Play On Awake would do.
            firecrack.Play(); // play on awake

            // UI
            var canvas = Ui("Canvas", null).transform;
            // Player 0's stat block is on the left at x -600, and player 1's is on the right at x
            // 600.
            var blocks = new[] { StatBlock(canvas, 0, -600), StatBlock(canvas, 1, 600) };
            var turns = new[] { Text(canvas, "Turn P0", "Player 1's turn", -600, 380), Text(canvas, "Turn P1", "Player 2's turn", 600, 380) };
            var turnText = Text(canvas, "TurnTooltip", "", 0, 420);
            // killText has a {0} placeholder that is filled with a troop count.
            var turnTooltip = turnText.gameObject.Add<TurnTooltip>("text", turnText, "barrierText", "Pick an empty cell for the barrier",
                "killText", "Pick one of your cells: {0} troops", "moveText", "Pick any stack, then a cell next to it");
            // The suspicion panel sits at y 480; its slots and both tooltips are placed relative
            // to that point.
            var suspicion = Ui("Suspicion", canvas, true, 0, 480).AddComponent<SuspicionManager>();
            var tooltips = new[] { Tip(canvas, 0), Tip(canvas, 1) };
            var rows = new List<SusRow>();
            for (var p = 0; p < 2; p++)
            {
                var lines = new List<GameObject>();
                // Seven slots per player, 40 apart from x -700 (P0) or 460 (P1); P1's last slot
                // lands at 460 + 6 * 40 = 700. Each slot has an inactive Line child that is
                // collected into the row.
                for (var i = 0; i < 7; i++)
                {
                    var slot = Ui($"Sus P{p} {i}", suspicion.transform, true, (p == 0 ? -700 : 460) + 40 * i, 0);
                    slot.Add<SusElem>("index", i, "playerId", p, "susManager", suspicion);
                    lines.Add(Ui("Line", slot.transform, false));
                }
                rows.Add(new SusRow { lines = lines });
            }
            suspicion.lines = rows;
            suspicion.Tooltips = tooltips.ToList();
            // Seven descriptions, one for each slot index 0 to 6.
            suspicion.descriptions = new List<string> { "5: gold", "10: +1 spawn rate", "15: -1 card", "20: all resources",
                "25: +1 spawn rate", "30: -1 card", "40: you lose" };
            // These are private fields with no public setter, so they are set through reflection.
            Set(suspicion, "gold", 3, "all", 2, "food", 2);

            var menu = Ui("Menu", canvas);
            Text(menu.transform, "Title", "Main menu: HotSpot or VersusBots");
            // The tutorial starts inactive, and inside it so does the start tooltip's root.
            var tutorial = Ui("Tutorial", canvas, false);
            var startGo = Ui("StartTooltip", tutorial.transform);
            var startRoot = Ui("Root", startGo.transform, false);
            Text(startRoot.transform, "Goal", "Spend it all: run out of food, gold and wood to win");
            // Three counters showing 10, at y -60, 0 and 60.
            var startViews = new[] { "Food", "Gold", "Tree" }.Select((n, i) => Stat(startRoot.transform, n, 10, -60 + 60 * i)).ToList();
            // The start tooltip reuses player 0's suspicion tooltip.
            var startTooltip = startGo.Add<StartTooltip>("Tooltip", tooltips[0], "showTime", 2.5f, "markDelay", 0.5f, "decreaseDelay", 1f,
                "statView", startViews, "root", startRoot, "leanTweenIdKeeper", startGo.AddComponent<LeanTweenIdKeeper>(),
                "animator", startGo.AddComponent<Animator>());
            // This component's fields are filled in further down, once the audio manager exists.
            var overlay = Text(tutorial.transform, "Overlay", "Click to start").gameObject.AddComponent<StartGameOnClick>();
            var pause = Ui("PauseMenu", canvas, false);
            Text(pause.transform, "Title", "Paused");
            var musicSlider = Ui("MusicSlider", pause.transform).Add<Slider>();
            var soundSlider = Ui("SoundSlider", pause.transform).Add<Slider>();
            // Both sliders share a minimum of 0.0001, so their value never reaches zero.
            musicSlider.minValue = soundSlider.minValue = 0.0001f;
            var end = Ui("EndScreen", canvas, false);
            // The win message starts empty and inactive; GameManager receives it below.
            var win = Text(end.transform, "WinMessage", "", 0, 0, false);
            var cardBackground = Ui("CardBackground", canvas, false);
            var cards = Ui("Cards", canvas, false);
            var panel = Ui("ActionPanel", canvas, false);
            // The action panel starts inactive, with an empty variants list that is filled from
            // variantPrefab under the Variants object.
            var actionView = panel.Add<ActionView>("title", Text(panel.transform, "Title", "", 0, 100),
                "description", Text(panel.transform, "Description", "", 0, 60), "variantPrefab", variantPrefab,
                "variants", new List<ActionVariantView>(), "variantParent", Ui("Variants", panel.transform).transform,
                "Delay", 0.3f, "animator", panel.AddComponent<Animator>());
            Text(canvas, "Hint", "Tip: hover a lit cell", 0, -480).gameObject.AddComponent<DisableOnClick>();
            var fontText = Text(canvas, "FontSample", "Spend It All", 0, 500);
            // The sample text starts with the first font; FontSwitcher is given the same text and
            // all three fonts.
            fontText.font = Fonts[0];

            // World
            var field = Go("Field");
            var usual = Art(Go("Usual", field.transform), "meadow");
            var winter = Art(Go("Winter", field.transform, false), "snow");
            // The usual field art is active and the winter art is inactive; current starts at 0.
            var fieldManager = field.Add<FieldManager>("usual", usual, "winter", winter, "current", 0);
            Art(Go("Clouds"), "clouds").AddComponent<CloudScroll>();
            var backdrop = Go("Backdrop");
            var bounds = Go("Bounds").Add<Collider2D>();
            bounds.size = new Vector2(12, 10);
            // The confiner is bounded by the 12 by 10 collider above, and the parallax controller
            // receives it.
            var confiner = Go("Virtual Camera").AddComponent<CinemachineConfiner2D>();
            confiner.BoundingShape2D = bounds;
            // Far hills move at 0.2 and near trees at 0.5 of the camera's speed factor.
            Go("Parallax").Add<ParallaxController>("camera", cam, "confiner", confiner, "layers", new[]
            {
                new ParallaxLayer { layer = Art(Go("Far hills", backdrop.transform), "hills").transform, speedFactor = 0.2f },
                new ParallaxLayer { layer = Art(Go("Near trees", backdrop.transform), "trees").transform, speedFactor = 0.5f }
            });
            // The grid is Width by Height cells of size 1, offset by (-2, -2.5), built from the
            // cell prefab.
            Go("Grid").Add<GridManager>("MapSize", new Vector2Int(Width, Height), "Offset", new Vector3(-2, -2.5f, 0),
                "cellPrefab", cellPrefab, "CellSize", 1f);
            var gates = Go("Gates").transform;
            // Player 0's gate is below the grid and player 1's above it; SpawnManager also gets
            // these positions as startPos.
            var gatePos = new[] { new Vector2(0, -3.5f), new Vector2(0, 3.5f) };
            var sources = new GridCell[2];
            var gateAnims = new AnimationController[2];
            for (var p = 0; p < 2; p++)
            {
                var src = Go("Source P" + p, gates);
                src.transform.position = gatePos[p];
                // Each source is a full cell built like the prefab but outside the grid; gridPos
                // (-1, -1) is not a map position.
                sources[p] = Cell(src);
                sources[p].gridPos = new Vector2Int(-1, -1);
                var gate = Go("Gate P" + p, gates);
                gate.transform.position = gatePos[p];
                gateAnims[p] = gate.Add<AnimationController>("animator", gate.AddComponent<Animator>());
            }
            var arrow = Go("Arrow");
            // Up to 16 arrow segments from the segment prefab, with an inactive arrow head as a
            // child.
            arrow.Add<ArrowRenderer>("poolSize", 16, "segmentPrefab", segmentPrefab, "segmentSpacing", 0.3f, "curveResolution", 20,
                "arcHeight", 1.5f, "extraRotation", -90f, "head", Art(Go("Head", arrow.transform, false), "arrow head").transform);

            // Managers, GameManager last
            var m = Go("Managers").transform;
            // ObjRow is a private nested class, so each row is made by reflection: one row per
            // player, holding that player's turn label.
            Go("CharacterManager", m).Add<CharacterManager>("characterStatsList", players, "highlights", turns.Select(t =>
                Make(typeof(CharacterManager).GetNestedType("ObjRow", BindingFlags.NonPublic), "objs", new[] { t.gameObject })));
            Go("HighlightManager", m).AddComponent<HighlightManager>();
            var moveSound = Go("MoveSound", m).AddComponent<AudioSource>();
            Go("MoveAnimationManager", m).Add<MoveAnimationManager>("soundSource", moveSound, "moveDuration", 0.3f);
            Go("StatsManager", m).Add<StatsManager>("StatBlockViews", blocks);
            // Spawn rows 0 and 5 are both given as rows and as highlight rows; one unit costs 2
            // food.
            Go("SpawnManager", m).Add<SpawnManager>("mainCamera", cam, "spawnRow", new[] { 0, Height - 1 }, "FoodForOneUnit", 2,
                "startPos", gatePos, "animationControllers", gateAnims, "gridCells", sources, "Delay", 0.4f,
                "highlights", new[] { Row(0), Row(Height - 1) });
            Go("MoveManager", m).Add<MoveManager>("mainCamera", cam, "Delay", 0.4f, "turnTooltip", turnTooltip);
            // The battle cues come from Assets, and their sound plays through a separate
            // BattleSound source.
            var battleAudio = Go("BattleAudio", m).Add<BattleAudio>("audioCues", BattleCues,
                "audioSource", Go("BattleSound", m).AddComponent<AudioSource>());
            Go("TroopsBattler", m).Add<TroopsBattler>("GoldForWin", 2, "Delay", 0.5f, "battleAudio", battleAudio);
            Go("TroopsMerger", m).Add<TroopsMerger>("Delay", 0.4f);
            // Cards and actions come from Assets; the card list starts empty and is filled from
            // cardPrefab under Cards.
            Go("ActionManager", m).Add<ActionManager>("actionCardDatabase", Cards, "actionDatabase", ActionsDb,
                "actionCards", new List<ActionCardView>(), "actionCardsParent", cards.transform, "cardBackground", cardBackground,
                "actionCardViewPrefab", cardPrefab, "actionView", actionView);
            // The AI's start positions are row Height - 1, the same row as player 1's spawn
            // highlight.
            Go("EnemyAI", m).Add<EnemyAI>("actionDatabase", ActionsDb, "startPos", Row(Height - 1).cells);
            var audio = audioGo.Add<AudioManager>("mixer", Mixer, "musicSlider", musicSlider, "soundSlider", soundSlider, "music", music,
                "coef", 20f, "volumeOffset", -10f);
            // The salute source starts with no clip.
            Go("Salutes", m).Add<SalutesAudio>("AudioClips", new[] { Clip("salute 1"), Clip("salute 2") },
                "audioSource", Source(audioGo, "SaluteSound", null));
            // These fields are set directly because they are public and the audio manager exists
            // only from this point.
            overlay.StartTooltip = startTooltip;
            overlay.disable = overlay.gameObject;
            overlay.firecrack = firecrack;
            overlay.AudioManager = audio;
            Go("MainMenu", m).Add<MainMenu>("menu", menu, "Tutorial", tutorial, "audioManager", audio);
            var menuManager = Go("MenuManager", m).Add<MenuManager>("pauseMenu", pause);
            var keyboard = Go("KeyboardManager", m).Add<KeyboardManager>("menuManager", menuManager);
            // Escape fires SwitchPause through the KeyBinding's action.
            var escape = keyboard.gameObject.AddComponent<KeyBinding>();
            escape.Action = new InputAction("Pause", binding: "<Keyboard>/escape");
            escape.Action.performed += keyboard.SwitchPause;
            var pauseManager = Go("PauseManager", m).AddComponent<PauseManager>();
            // P and R are bound on PauseManager's public actions.
            pauseManager.pauseAction = new InputAction("SlowPause", binding: "<Keyboard>/p");
            pauseManager.restartAction = new InputAction("Restart", binding: "<Keyboard>/r");
            Go("SaveManager", m).Add<SaveManager>("gameInfo", Info);
            Go("FontSwitcher", m).Add<FontSwitcher>("text", fontText, "fonts", Fonts);
            Go("TestActions", m).AddComponent<TestActions>().ActionDatabase = ActionsDb;
            // GameManager is added last and gets 2 for both action counts; its end screen and win
            // message are then set directly.
            var game = Go("GameManager", m).Add<GameManager>("fieldManager", fieldManager, "actionOnRound", 2, "seasonActionCount", 2);
            game.endScreen = end;
            game.winMessage = win;
        }

        // The prefabs, made as assets once per start.
        private static void Prefabs()
        {
            // Prefabs are built once per start; Register clears cellPrefab so the next start
            // builds new ones.
            if (cellPrefab != null)
                return;
            // Each prefab root comes from Engine.CreatePrefab rather than Go.
            cellPrefab = Cell(Engine.CreatePrefab("Cell"));
            segmentPrefab = Art(Engine.CreatePrefab("Segment"), "arrow dot").transform;
            var card = Engine.CreatePrefab("Card");
            card.AddComponent<RectTransform>();
            var image = Ui("Image", card.transform).AddComponent<Image>();
            image.gameObject.AddComponent<ImageSpriteWatcher>();
            var glow = Ui("Glow", card.transform).AddComponent<Image>();
            // The glow material's colors and floats are set here, before CardGlowController
            // receives the image.
            glow.material = new Material { name = "CardGlow" };
            glow.material.SetColor("_Color", Color.white);
            glow.material.SetColor("_GlowBaseColor", new Color(0.9f, 0.9f, 0.6f));
            glow.material.SetColor("_GlowAccentColor", Color.white);
            glow.material.SetFloat("_GlowStrength", 0.5f);
            glow.material.SetFloat("_PulseSpeed", 1f);
            glow.material.SetFloat("_ShimmerSpeed", 1f);
            glow.gameObject.Add<CardGlowController>("glowImage", glow, "hoverShimmerSpeed", 3f, "hoverGlowSpeed", 2f,
                "hoverBaseColor", new Color(1f, 1f, 0.9f), "hoverBase", new Color(1f, 0.9f, 0.3f), "hoverAccent", new Color(1f, 0.6f, 0.2f),
                "disabledStrength", 0.1f);
            var particles = Ui("Particles", card.transform).AddComponent<Image>();
            particles.material = new Material { name = "CardParticles" };
            // The particles image gets its own named material and a seed component.
            particles.gameObject.AddComponent<CardParticlesSeed>();
            // The card view's image field points at the Image child, not the glow or particle
            // images.
            cardPrefab = card.Add<ActionCardView>("image", image);
            var variant = Engine.CreatePrefab("Variant");
            variant.AddComponent<RectTransform>();
            // Variant text is green for increases and red for decreases, matching the cell text
            // colors.
            variantPrefab = variant.Add<ActionVariantView>("text", variant.AddComponent<TextMeshProUGUI>(),
                "increaseColor", new Color(0.2f, 0.7f, 0.2f), "decreaseColor", new Color(0.8f, 0.2f, 0.2f));
        }

        // One map cell: data, highlight, a view per player, battle and mushroom effects, floating text.
        private static GridCell Cell(GameObject root)
        {
            // Builds one cell: data, highlight, two inactive per-player views, inactive battle and
            // mushroom objects, and a floating text view, all tied together by a GridView.
            var t = root.transform;
            var cell = root.AddComponent<GridCell>();
            // Each cell gets its own LocationData, so cells do not share data objects.
            cell.Data = new LocationData();
            var hg = Go("Highlight", t);
            // Highlight sprites for hover, lit, winter, merge and battle; Show prints the current
            // one's name.
            cell.Highlight = hg.Add<Highlight>("spriteRenderer", hg.AddComponent<SpriteRenderer>(), "hover", S("hover"), "usual", S("lit"),
                "hoverWinter", S("hover winter"), "usualWinter", S("lit winter"), "mergeHighlight", S("merge"), "battleHighlight", S("battle"));
            var views = new[] { CellView(t, 0), CellView(t, 1) };
            var battle = Art(Go("Battle", t, false), "battle smoke");
            var mushroom = Art(Go("Mushroom", t, false), "mushrooms");
            var tg = Go("Text", t);
            var text = tg.Add<GridTextView>("leanTweenIdKeeper", tg.AddComponent<LeanTweenIdKeeper>(), "text", tg.AddComponent<TextMeshPro>(),
                "increaseColor", new Color(0.2f, 0.7f, 0.2f), "decreaseColor", new Color(0.8f, 0.2f, 0.2f));
            // BattleObject is the object Host.CellText checks to print "!battle".
            cell.View = root.Add<GridView>("gridCellViews", views, "gridCell", cell, "highlightSprite", S("selected"),
                "spriteRenderer", root.AddComponent<SpriteRenderer>(), "BattleDelay", 0.4f, "BattleObject", battle,
                "MushroomObject", mushroom, "gridTextView", text);
            return cell;
        }

        private static GridCellView CellView(Transform parent, int player)
        {
            // Each player's view starts inactive, with troop objects for 1, 2 and 3 units plus a
            // one-unit "Many" object that carries a count text.
            var v = Go("P" + player, parent, false);
            var troops = new[] { 1, 2, 3 }.Select(n => Troop(v.transform, "Troops " + n, n)).ToList();
            var many = Troop(v.transform, "Many", 1);
            return v.Add<GridCellView>("troopsObjects", troops, "oneTroop", many,
                "troopCountText", Go("Count", many.transform).AddComponent<TextMeshPro>());
        }

        /// <summary>
        /// Builds n units, each with walking sounds and an Animator-backed animation that the
        /// TroopView receives in a list.
        /// </summary>
        private static TroopView Troop(Transform parent, string name, int units)
        {
            var g = Go(name, parent, false);
            var anims = new List<UnitAnimation>();
            for (var i = 0; i < units; i++)
            {
                var u = Go("Unit " + i, g.transform);
                u.Add<UnitAudio>("walk", Clip("steps"), "winterWalk", Clip("steps in snow"));
                anims.Add(u.Add<UnitAnimation>("animator", u.AddComponent<Animator>()));
            }
            return g.Add<TroopView>("leanTweenIdKeeper", g.AddComponent<LeanTweenIdKeeper>(), "unitAnimation", anims);
        }

        /// <summary>
        /// Each player starts with 10 food, gold and wood, a spawn rate of 1 and an event count of
        /// 2.
        /// </summary>
        private static CharacterStats Player(int id)
        {
            var s = Go("Player" + id).AddComponent<CharacterStats>();
            s.PlayerId = id;
            s.Food = s.Gold = s.Tree = 10;
            s.SpawnRate = 1;
            s.EventCount = 2;
            return s;
        }

        /// <summary>
        /// For example, Row(5) gives (0,5) to (4,5).
        /// </summary>
        private static GridRow Row(int y) => new GridRow { cells = Enumerable.Range(0, Width).Select(x => new Vector2Int(x, y)).ToList() };

        /// <summary>
        /// Uses S, so sprites with the same name are shared.
        /// </summary>
        private static GameObject Art(GameObject go, string sprite)
        {
            go.AddComponent<SpriteRenderer>().sprite = S(sprite);
            return go;
        }

        /// <summary>
        /// A null clip name leaves the source without a clip.
        /// </summary>
        private static AudioSource Source(GameObject parent, string name, string clip)
        {
            var s = Go(name, parent.transform).AddComponent<AudioSource>();
            s.clip = clip == null ? null : Clip(clip);
            return s;
        }

        /// <summary>
        /// A UI text at (x, y), active unless told otherwise.
        /// </summary>
        private static TextMeshProUGUI Text(Transform parent, string name, string text, float x = 0, float y = 0, bool active = true)
        {
            var t = Ui(name, parent, active, x, y).AddComponent<TextMeshProUGUI>();
            t.text = text;
            return t;
        }

        private static Tooltip Tip(Transform parent, int player)
        {
            // At the Suspicion panel's origin, where the slots' positions are measured from.
            var go = Ui("Tooltip P" + player, parent, true, 0, 480);
            // The tooltip's root starts inactive; the tooltip offsets itself by (0, -60) from the
            // hovered slot.
            var root = Ui("Root", go.transform, false);
            return go.Add<Tooltip>("text", Text(root.transform, "Text", ""), "root", root, "leanTweenIdKeeper", go.AddComponent<LeanTweenIdKeeper>(),
                "startTime", 2f, "startDesc", "Shady deals raise suspicion: hover a slot to see its reward", "offset", new Vector2(0, -60));
        }

        private static StatBlockView StatBlock(Transform parent, int player, float x)
        {
            // The stat block sits at y 200 and holds five counters 40 apart, running down from 0
            // to -160.
            var b = Ui("Stats P" + player, parent, true, x, 200).transform;
            return b.gameObject.Add<StatBlockView>("FoodText", Stat(b, "Food", 0, 0), "GoldText", Stat(b, "Gold", 0, -40),
                "TreesText", Stat(b, "Tree", 0, -80), "SuspicionText", Stat(b, "Suspicion", 0, -120), "SpawnRateText", Stat(b, "SpawnRate", 0, -160));
        }

        // A counter text with its up and down arrows.
        private static StatView Stat(Transform parent, string name, int value, float y)
        {
            // The up and down arrows sit 40 to the right of the counter text, start inactive, and
            // lie 5 above and below it.
            var go = Ui(name, parent, true, 0, y);
            var text = go.AddComponent<TextMeshProUGUI>();
            text.text = value.ToString();
            var arrows = Ui("Arrows", go.transform, true, 40, 0);
            var view = arrows.Add<ArrowView>("leanTweenIdKeeper", arrows.AddComponent<LeanTweenIdKeeper>(), "distance", 10f, "duration", 0.6f,
                "arrowUp", Ui("Up", arrows.transform, false, 0, 5), "arrowDown", Ui("Down", arrows.transform, false, 0, -5));
            return go.Add<StatView>("textMeshProUGUI", text, "leanTweenIdKeeper", go.AddComponent<LeanTweenIdKeeper>(), "arrowView", view,
                "currentValue", value);
        }
    }
}
