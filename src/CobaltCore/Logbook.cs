/*
 * Draws a scrollable log screen with one row per unlocked character, shown as a portrait, win and
 * run totals, one bar per three-character crew that includes the character, and one mark per
 * released card of the character's deck. Totals come from g.state.bigStats.combos and are gathered
 * into two caches whenever they are null. The crew list and card list for each character are
 * cached the first time that character is drawn. Render records the content height in maxY, and
 * the next frame uses it as the scroll bound. The back button, B or Escape closes the route.
 */
using FSPRO;
using FMOD;
using Microsoft.Xna.Framework.Input;
using torberel.text;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace CobaltCore;

public class LogBook : Route, OnInputPhase, OnMouseDown
{
    public RunSummary runSummary;
    /// <summary>
    /// scroll is the current offset and scrollTarget is the value it eases toward; ScrollUtils
    /// updates both by ref, and gamepad focus below clamps scrollTarget.
    /// </summary>
    public double scroll;
    public double scrollTarget;
    public double maxY;

    /// <summary>
    /// Holds run and win totals per deck, summed over every combo key that contains the deck;
    /// Render rebuilds it while it is null.
    /// </summary>
    [JsonIgnore]
    public Dictionary<Deck, ComboStats> perCharStats;
    [JsonIgnore]
    public Dictionary<string, ComboStats> byCharCombo;

    [JsonIgnore]
    public Dictionary<Deck, Dictionary<string, (Deck, Deck, Deck)>> possibleCombos = [];
    [JsonIgnore]
    public Dictionary<Deck, List<KeyValuePair<string, CardMeta>>> possibleCards = [];

    public override bool GetShowCockpit() { return false; }
    public override bool CanBeDeadHere() { return true; }

    // clear caches
    public void ClearCached()
    {
        perCharStats = null;
        byCharCombo = null;
        possibleCombos.Clear();
        possibleCards.Clear();
    }

    public override void Render(G g)
    {
        // The bound uses maxY from the previous frame, because maxY is only set after drawing; on
        // the first frame maxY is 0, giving -240.
        ScrollUtils.ReadScrollInputAndUpdate(g.dt, (int)maxY - 240, ref scroll, ref scrollTarget);

        SharedArt.DrawEngineering(g);

        int margin = 90;
        // With a margin of 90 the box is 300 wide, which centres it in the 480-wide screen; its y
        // follows scroll, so everything inside moves with it.
        int width = 480 - margin * 2;
        int height = 540 - 270;
        var box = g.Push(rect: new((margin), 12 + (int)scroll, width, height), onInputPhase: this);

        // store stats info
        if (perCharStats == null)
        {
            perCharStats = [];
            foreach (var kv in g.state.bigStats.combos)
            {
                var combo_parts = BigStats.ParseComboKey(kv.Key);
                if (combo_parts != null)
                {
                    var combo = combo_parts.Value;

                    // add to per char count
                    foreach (var deck in combo.decks)
                    {
                        if (!perCharStats.ContainsKey(deck))
                            perCharStats[deck] = new();

                        // Each run of a crew is added to every member, so a three-character win
                        // adds one win to each of the three characters.
                        perCharStats[deck].runs += kv.Value.runs;
                        perCharStats[deck].wins += kv.Value.wins;
                    }
                }
            }
        }

        // by char to char
        if (byCharCombo == null)
        {
            byCharCombo = [];
            foreach (var kv in g.state.bigStats.combos)
            {
                var combo_parts = BigStats.ParseComboKey(kv.Key);
                if (combo_parts != null)
                {
                    var combo = combo_parts.Value;

                    // Partial crews and crews that were never won are skipped here.
                    if (combo.decks.Length == NewRunOptions.CREW_SIZE && kv.Value.wins > 0)
                    {
                        string key = string.Join(",", combo.decks.ToArray());
                        if (!byCharCombo.ContainsKey(key))
                            byCharCombo[key] = new();

                        byCharCombo[key].runs += kv.Value.runs;
                        byCharCombo[key].wins += kv.Value.wins;

                        // A missing maxDifficultyWin on either side counts as 0.
                        byCharCombo[key].maxDifficultyWin = Math.Max(byCharCombo[key].maxDifficultyWin.GetValueOrDefault(), kv.Value.maxDifficultyWin.GetValueOrDefault());
                    }
                }
            }
        }

        double y = 0;

        var unlocked_chars = g.state.storyVars.GetUnlockedChars();

        foreach (var my_char in unlocked_chars)
        {
            // Adds an empty entry so the lookups below do not throw for characters with no
            // recorded runs.
            if (!perCharStats.ContainsKey(my_char))
                perCharStats[my_char] = new();

            // my char col
            int my_total = 0;
            // my_total counts won crews and owned cards, and my_total_solo counts every crew and
            // card listed for the character.
            int my_total_solo = 0;
            {
                if (Input.currentGpKey is UIKey charGpKey && charGpKey == new UIKey(UK.char_mini, (int)my_char, my_char.Key()))
                {
                    // Keeps the focused row in view: for a row at y = 70 the target is clamped to
                    // between -50 and 90.
                    scrollTarget = Math.Clamp(scrollTarget, -y + 20, -y + 160);
                }

                Character character_art = new()
                {
                    deckType = my_char
                };
                character_art.type = my_char.Key();
                character_art.Render(g, x: 0, y: (int)y, autoFrame: false, fliph: true, dontAnimMove: false,
                    raiseMouth: false, cape: true, mini: true, angle: -0.4, noHover: true);

                Draw.Text(Character.GetDisplayName(my_char.Key(), g.state), box.rect.xy.x + 38, box.rect.xy.y + y + 5, DB.pinch, Colors.textBold);
                Draw.Text($"{perCharStats[my_char].wins} {Loc.T("logBook.charWins", "Wins")}", box.rect.xy.x + 38, box.rect.xy.y + y + 14, color: Colors.textMain);
                Draw.Text($"{perCharStats[my_char].runs} {Loc.T("logBook.charRuns", "Runs")}", box.rect.xy.x + 38, box.rect.xy.y + y + 23, color: Colors.textFaint);


                // solo combos
                if (!possibleCombos.ContainsKey(my_char))
                {
                    var combos = new Dictionary<string, (Deck, Deck, Deck)>();
                    possibleCombos[my_char] = combos;

                    // Walks ordered pairs of the other characters, so with 4 unlocked characters
                    // this tries 6 pairs; the ContainsKey check keeps only the first pair for a
                    // given key.
                    foreach (var char1 in unlocked_chars)
                    {
                        if (char1 == my_char) continue;

                        foreach (var char2 in unlocked_chars)
                        {
                            if (char2 == my_char || char2 == char1) continue;
                            var id = BigStats.MakeComboKeyJustChars([my_char.Key(), char1.Key(), char2.Key()]);
                            if (!combos.ContainsKey(id))
                                combos.Add(id, (my_char, char1, char2));
                        }
                    }

                }
                int x = 0;
                foreach (var kv in possibleCombos[my_char])
                {
                    bool has = byCharCombo.ContainsKey(kv.Key);
                    my_total_solo++;
                    my_total += has ? 1 : 0;
                    var combo_id = new UIKey(UK.logbook_combo, 0, DB.Join(my_char.Key(), kv.Key));
                    // Each crew bar is 8 wide and placed 9 apart (x steps below), starting 83 in
                    // from the box edge.
                    var combo_box = g.Push(combo_id, rect: new Rect(83 + x, y + 5, 8, 17));

                    if (Input.currentGpKey is UIKey comboGpKey && comboGpKey == (combo_id))
                    {
                        scrollTarget = Math.Clamp(scrollTarget, -y + 20, -y + 160);
                    }

                    var bar_back_c = combo_box.rect.xy;
                    // The three stripes use the members' deck colours, dimmed to 0.35 when the
                    // crew has no win.
                    Draw.Sprite(Spr.miscUI_combo_bar, bar_back_c.x, bar_back_c.y + 1, color: DB.decks[kv.Value.Item1].color.gain(has ? 1 : 0.35));
                    Draw.Sprite(Spr.miscUI_combo_bar, bar_back_c.x, bar_back_c.y + 6, color: DB.decks[kv.Value.Item2].color.gain(has ? 1 : 0.35));
                    Draw.Sprite(Spr.miscUI_combo_bar, bar_back_c.x, bar_back_c.y + 11, color: DB.decks[kv.Value.Item3].color.gain(has ? 1 : 0.35));

                    // Uses difficulty 0 when the crew has no win record.
                    int diff = byCharCombo.ContainsKey(kv.Key) ? byCharCombo[kv.Key].maxDifficultyWin.GetValueOrDefault() : 0;

                    if (has)
                    {
                        Draw.Sprite(Spr.miscUI_combo_difficulty, bar_back_c.x, bar_back_c.y, color: NewRunOptions.GetDifficultyColorLogbook(diff), pivot: new Vec(0.0, 1.0));
                    }

                    if (combo_box.IsHover())
                    {
                        string s = $"{Character.GetDisplayName(kv.Value.Item1, g.state)}, {Character.GetDisplayName(kv.Value.Item2, g.state)}, {Character.GetDisplayName(kv.Value.Item3, g.state)}";
                        // The range check keeps the index into NewRunOptions.difficulties valid
                        // before the difficulty name is added above the crew names.
                        if (has && diff >= 0 && diff < NewRunOptions.difficulties.Count)
                        {
                            Color difficultyColor = NewRunOptions.GetDifficultyColorLogbook(diff);
                            // The colour is normalized and then brightened by 1.5 so it reads as
                            // tooltip text.
                            difficultyColor = difficultyColor.normalize();
                            s = $"<c={difficultyColor.gain(1.5)}>{Loc.T(NewRunOptions.difficulties[diff].locKey)}</c>\n{s}";
                        }
                        g.tooltips.Add(combo_box.rect.xy + new Vec(10.0, 10.0),
                            new TTText { text = s });
                    }

                    // Matches the Push for combo_box; every pushed box must be popped before the
                    // next one.
                    g.Pop();

                    x += 9;
                }

                // solo cards
                int cardX = 0;
                if (!possibleCards.ContainsKey(my_char)) // cache
                {
                    // Stores this deck's card metadata, leaving out unreleased cards.
                    possibleCards[my_char] = DB.cardMetas.Where(c => c.Value.deck == my_char && !c.Value.unreleased).ToList();
                }
                foreach (var c in possibleCards[my_char])
                {
                    bool owned = g.state.storyVars.cardsOwned.Contains(c.Key);
                    my_total_solo++;
                    my_total += owned ? 1 : 0;
                    UIKey cardId = new UIKey(UK.logbook_card, 0, DB.Join(my_char.Key(), c.Key));

                    var card_box = g.Push(cardId, rect: new Rect(83 + cardX, y + 22, 6, 8));

                    if (Input.currentGpKey is UIKey cardGpKey && cardGpKey == (cardId))
                    {
                        scrollTarget = Math.Clamp(scrollTarget, -y + 20, -y + 160);
                    }

                    Draw.Sprite(Spr.miscUI_log_card, card_box.rect.xy.x, card_box.rect.xy.y, color: DB.decks[my_char].color.gain(owned ? 1.0 : 0.35));

                    if (card_box.IsHover())
                    {
                        // The card is created only while hovered, to read its display name;
                        // unowned cards show "???" instead.
                        var card = (Card)Activator.CreateInstance(DB.cards[c.Key])!;
                        g.tooltips.Add(card_box.rect.xy + new Vec(10.0, 10.0),
                            new TTText { text = owned ? card.GetFullDisplayName() : "???" });
                    }

                    g.Pop();

                    // Card marks are 6 wide and placed 7 apart.
                    cardX += 7;
                }



                // Each character row is 35 high, so the content height is 35 times the number of
                // unlocked characters.
                y += 35;
            }


        }

        maxY = y;

        // The content box is popped before the back button is drawn, so the button stays fixed
        // while the list scrolls.
        g.Pop();
        // back button
        SharedArt.ButtonText(g, new Vec(413, 228), (UIKey)UK.logbook_back, Loc.T("uiShared.btnBack"), null, null, false, this, null, null, null, null, false, false, false, false, Btn.B, null, null, null, 0, 50.0, 0.0, 1.0);
    }


    private void LeaveScreen(G g)
    {
        Audio.Play(Event.Click);
        // Closing this route returns to the screen that opened it.
        g.CloseRoute(this);
    }

    public override MusicState? GetMusic(G g) => Music.@void;

    /// <summary>
    /// Called for the back button, which passes this instance as its handler.
    /// </summary>
    public void OnMouseDown(G g, Box b)
    {
        if (b.key == UK.logbook_back)
            LeaveScreen(g);
    }

    /// <summary>
    /// Runs for the content box pushed in Render, so B or Escape leaves the screen while that box
    /// is active.
    /// </summary>
    public void OnInputPhase(G g, Box b)
    {
        if (Input.GetGpDown(Btn.B) || (Input.GetKeyDown(Keys.Escape)))
        {
            LeaveScreen(g);
        }

    }
}
