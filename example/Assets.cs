// Example start (plays the engine's part): the assets and prefabs the scenes point to, made once per start.
using System.Collections.Generic;
using System.Linq;
using Actions;
using Actions.Cards;
using Audio;
using Persistent;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using static Example.Build;

namespace Example
{
    /// <summary>
    /// Holds the assets shared by the scenes in static fields, so they outlive scene loads within
    /// one run; Load fills them and Forget clears the cache so the next Load rebuilds.
    /// </summary>
    internal static class Assets
    {
        /// <summary>
        /// Caches sprites by name so that every call to S with the same name returns the same
        /// Sprite object, and sprite names read back later match what was set.
        /// </summary>
        private static readonly Dictionary<string, Sprite> sprites = new();
        /// <summary>
        /// Cards also serves as the loaded flag for Load: while it is non-null, Load does nothing.
        /// </summary>
        public static ActionCardDatabase Cards;
        public static ActionDatabase ActionsDb;
        public static List<AudioCue> BattleCues;
        public static GameInfo Info;
        public static AudioMixer Mixer;
        public static TMP_FontAsset[] Fonts;

        /// <summary>
        /// Clears only the sprite cache and Cards. The other fields keep their old objects until
        /// the next Load, which replaces all of them because Cards is now null.
        /// </summary>
        public static void Forget()
        {
            sprites.Clear();
            Cards = null;
        }

        // Blank art, one Sprite per name.
        public static Sprite S(string name) => sprites.TryGetValue(name, out var s) ? s : sprites[name] = New<Sprite>(name);

        /// <summary>
        /// Clip is not cached: every call makes a new AudioClip, so two clips with the same name
        /// are still different objects.
        /// </summary>
        public static AudioClip Clip(string name) => New<AudioClip>(name);

        /// <summary>
        /// Builds the card types, actions, audio cues, game info, mixer and fonts once, returning
        /// early on later calls until Forget runs.
        /// </summary>
        public static void Load()
        {
            // Without this check, each Map load would build a second set of cards and actions.
            if (Cards != null)
                return;
            // The order of this array fixes the indexes used below: card[0] is LoseMoney, card[1]
            // LoseFood, card[2] Barrier and card[3] Troops.
            var types = new[] { ActionCardType.LoseMoney, ActionCardType.LoseFood, ActionCardType.Barrier, ActionCardType.Troops };
            // Each card gets its type and a sprite named "card " plus the type, for example "card
            // Barrier".
            var card = types.Select(t => Set(New<ActionCard>(t + " card"), "ActionCardType", t, "Sprite", S("card " + t))).ToArray();
            Cards = Set(New<ActionCardDatabase>("Cards"), "cards", card);
            // Each action is tied to a card by index. Each variant lists stat changes as (type,
            // count); for example "Bribe him" applies GOLD -3 and SUSPICION +5.
            ActionsDb = Set(New<ActionDatabase>("Actions"), "actions", new[]
            {
                Act(card[0], "Tax collector", "The king's man knocks at the gate.",
                    V("Pay in full", (StatType.GOLD, -6)),
                    V("Bribe him", (StatType.GOLD, -3), (StatType.SUSPICION, 5))),
                Act(card[1], "Lean harvest", "The granary runs low.",
                    V("Open the granary", (StatType.FOOD, -6)),
                    V("Feed the recruits", (StatType.FOOD, -2), (StatType.SPAWN_RATE, 1))),
                Act(card[2], "Fortify", "Raise a wall on open ground.",
                    V("Wooden wall", (StatType.BARRIER, 1), (StatType.TREE, -6)),
                    V("Mushroom ring", (StatType.MUSHROOM, 1), (StatType.TREE, -4))),
                Act(card[3], "Restless troops", "The soldiers want to march.",
                    V("March", (StatType.MOVE, 1)),
                    V("Send the weak home", (StatType.KILL, 1), (StatType.TREE, -4)),
                    V("Hold a feast", (StatType.FOOD, -3), (StatType.EVENT_COUNT, 1), (StatType.SUSPICION, 5)))
            });
            // The list is typed List<AudioCue> but also holds an AudioCueSeq, so AudioCueSeq must
            // derive from AudioCue for this to compile.
            BattleCues = new List<AudioCue>
            {
                Set(New<AudioCue>("Clash"), "clips", new[] { Clip("clash 1"), Clip("clash 2") }, "volume", 0.8f),
                Set(New<AudioCueSeq>("Battle cries"), "clips", new[] { Clip("cry 1"), Clip("cry 2") }, "volume", 1f)
            };
            Info = Set(New<GameInfo>("GameInfo"), "GameId", "game");
            Mixer = New<AudioMixer>("Mixer");
            // The order of the fonts matters: the FontSample text starts with Fonts[0], and
            // FontSwitcher receives the whole array.
            Fonts = new[] { New<TMP_FontAsset>("Sans"), New<TMP_FontAsset>("Serif"), New<TMP_FontAsset>("Pixel") };
        }

        /// <summary>
        /// The title is used both as the asset name and as the Title field. The variants array is
        /// fitted to the Elems field's type by Build.Convert.
        /// </summary>
        private static ActionBase Act(ActionCard card, string title, string description, params ActionElem[] variants)
        {
            return Set(New<ActionBase>(title), "Title", title, "Description", description, "Elems", variants, "actionCard", card);
        }

        // One variant; the board steps (move, kill, barrier, mushroom) wait for the next stage.
        private static ActionElem V(string title, params (StatType type, int count)[] elems)
        {
            // Stat types that act on the board rather than on a counter.
            var board = new[] { StatType.MOVE, StatType.KILL, StatType.BARRIER, StatType.MUSHROOM };
            // WaitForNextStage is true when any element is a board type. "Wooden wall" (BARRIER,
            // TREE) gets true, and "Pay in full" (GOLD only) gets false. The lazy Select is turned
            // into Elems' list or array type by Convert.
            return Set(new ActionElem(), "Title", title, "WaitForNextStage", elems.Any(e => board.Contains(e.type)),
                "Elems", elems.Select(e => Set(new StatElem(), "Type", e.type, "Count", e.count)));
        }
    }
}
