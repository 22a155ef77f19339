/*
 * Builds two fixed decks of two-language cards in code, deals them one at a time from shared
 * positions, and applies a dealt card's jail, move or money effect to a player. Awake fills the
 * chance and chest arrays and records the singleton. Start then zeroes both deal positions and
 * shuffles each array. After that, the static take methods return cards in array order and
 * reshuffle a deck when a pass through it ends. useCard first broadcasts the drawn card to the
 * other clients, then changes player state through PawnController and GameManager.
 * moveCardToEndIfNeeded moves a card that has not yet been dealt to the last slot of its deck.
 */
using UnityEngine;
using System;

/// <summary>
/// Holds the two card decks, deals them in order and applies a drawn card's effect to a player.
/// </summary>
public class ChanceController : MonoBehaviour {
    /// <summary>
    /// Chance deck in deal order. Awake fills it through setupChanceCards. shuffleChanceCards and
    /// moveCardToEndIfNeeded then rearrange it in place, and takeRandomChanceCard reads the slot at
    /// currentChanceIndex.
    /// </summary>
    public Card[] chances;
    /// <summary>
    /// Chest deck in deal order. It is filled by setupChestCards, rearranged in place by
    /// shuffleChestCards and moveCardToEndIfNeeded, and read at currentChestIndex by
    /// takeRandomChestCard.
    /// </summary>
    public Card[] chests;
    /// <summary>
    /// Only useCard sets this, to true, and only for a move card with payDouble. Nothing in this
    /// class reads it.
    /// </summary>
    public bool doubleRent;

    /// <summary>
    /// Both deal positions are static, so every instance shares them; Start resets them to 0 before
    /// the first deal.
    /// </summary>
    static int currentChanceIndex = 0;
    /// <summary>
    /// Has no initializer, so it starts at the int default of 0, the same as currentChanceIndex.
    /// Because it is static, a value left by an earlier instance stays until Start sets it to 0
    /// again.
    /// </summary>
    static int currentChestIndex;

    /// <summary>
    /// Serializable lets Unity serialize Card values inside the public chances and chests arrays.
    /// </summary>
    [Serializable]
    public struct Card{
        /// <summary>
        /// Each card sets all four strings and uses string.Empty for a missing second line. The two
        /// languages can have different line counts. For example, the chance card "Lucky day! New
        /// investors give you 2.00M" has one English line but two Russian lines.
        /// </summary>
        public string textEnglish;
        public string text2English;
        public string textRussian;
        public string text2Russian;
        /// <summary>
        /// Russian text is used only when the language is Russian and the Russian string is not
        /// empty. Otherwise it falls back to English.
        /// </summary>
        public string text{ get { return (TranslatorUtil.getLanguage() == SystemLanguage.Russian && textRussian != string.Empty) ? textRussian : textEnglish; } }
        /// <summary>
        /// Same fallback as text, applied to the second line. An empty second line means the card
        /// has a single line.
        /// </summary>
        public string text2{ get { return (TranslatorUtil.getLanguage() == SystemLanguage.Russian && text2Russian != string.Empty) ? text2Russian : text2English; } }
        /// <summary>
        /// A signed change passed as it is to the drawer's addCash. The card texts give amounts in
        /// M, and 1.00M is stored as 1000. So "Pay Taxes 2.50M" holds -2500 and "Get 0.25M as a
        /// gift" holds 250.
        /// </summary>
        public int ownMoney;
        /// <summary>
        /// Amount moved per opponent. A positive value means the drawer pays each opponent. A
        /// negative value means the drawer collects from each one.
        /// </summary>
        public int othersMoney;
        /// <summary>
        /// Makes useCard add one jail card to the drawer's model. useCard checks this flag first,
        /// so it takes priority over every other flag on the same card.
        /// </summary>
        public bool outOfJailCard;
        /// <summary>
        /// useCard checks this second. It only matters when outOfJailCard is false, and it takes
        /// priority over moveCard and any money fields.
        /// </summary>
        public bool goToJailCard;
        /// <summary>
        /// useCard checks this third, after both jail flags. The moveSteps, moveToLand and
        /// payDouble fields are read only when this is true.
        /// </summary>
        public bool moveCard;
        /// <summary>
        /// A value above 0 moves the pawn that many steps. At 0, the pawn flies to moveToLand
        /// instead.
        /// </summary>
        public int moveSteps;
        /// <summary>
        /// Board index used only when moveSteps is 0. Index 0 is the square the "Go to Start" cards
        /// use.
        /// </summary>
        public int moveToLand;
        /// <summary>
        /// Only sets the shared doubleRent flag, and only for move cards. Nothing in this class
        /// clears it again.
        /// </summary>
        public bool payDouble;
        /// <summary>
        /// The isPositive and isNegative flags are not read by useCard. Move cards leave both
        /// false.
        /// </summary>
        public bool isPositive;
        public bool isNegative;
    }

    /// <summary>
    /// Awake sets this. Both take methods and useCard reach the decks and doubleRent through
    /// instance, so a ChanceController must have run Awake before any of them is called. If several
    /// instances wake, the last Awake wins.
    /// </summary>
    static ChanceController _instance;
    /// <summary>
    /// Read-only from outside the class. Only Awake assigns the backing field.
    /// </summary>
    public static ChanceController instance {
        get {
            return _instance;
        }
    }

    /// <summary>
    /// Builds both decks from code, which replaces any arrays assigned in the inspector. This runs
    /// in Awake so the decks exist before Start shuffles them.
    /// </summary>
    private void Awake(){
        // Both setup methods leave their decks in the order written in code. The random order
        // comes only from the shuffles in Start and from the reshuffles at each wrap.
        setupChanceCards ();
        setupChestCards ();
        // GetComponent returns the first ChanceController on this GameObject. That is this
        // component when only one is attached.
        _instance = GetComponent<ChanceController> ();
    }

    /// <summary>
    /// Resets the shared positions and shuffles, so each scene starts from a fresh random order.
    /// </summary>
    private void Start(){
        // Unity calls Start after the Awake calls of the objects loaded with the scene, so both
        // arrays exist here. Because the positions are zeroed before the shuffles, the first deal
        // reads slot 0 of a freshly shuffled array.
        currentChanceIndex = 0;
        currentChestIndex = 0;
        // Both shuffles draw from the one UnityEngine.Random sequence. Swapping these two calls
        // therefore changes which deck orders a given random state produces.
        shuffleChestCards ();
        shuffleChanceCards ();
    }

    /// <summary>
    /// Deals the next chest card rather than a random pick; randomness comes only from the
    /// shuffles. Because Card is a struct, the returned copy is not changed by the reshuffle that
    /// may follow. An empty chests array throws here.
    /// </summary>
    public static Card takeRandomChestCard(){
        // The slot is read before the position advances, so the card dealt is the one at the old
        // position. Example: with 27 chest cards and the position at 26, this returns chests[26]
        // and the position becomes 27.
        Card tmpCard = instance.chests[currentChestIndex];
        currentChestIndex++;
        // After the last card is dealt, the position wraps to 0 and the deck is reshuffled. Every
        // card is dealt once per pass.
        if (currentChestIndex >= instance.chests.Length) {
            currentChestIndex = 0;
            // The whole array is reshuffled, including the card just returned. That card can land
            // in slot 0 and so be dealt again at the start of the next pass.
            instance.shuffleChestCards();
        }

        return tmpCard;
    }

    /// <summary>
    /// Deals the next chance card in the same way as takeRandomChestCard. It wraps and reshuffles
    /// after the last card, and an empty array throws.
    /// </summary>
    public static Card takeRandomChanceCard(){
        // Same read-then-advance step as the chest deck. With 29 chance cards, the call made at
        // position 28 returns chances[28], moves the position to 29, and triggers the wrap below.
        Card tmpCard = instance.chances[currentChanceIndex];
        currentChanceIndex++;
        if (currentChanceIndex >= instance.chances.Length) {
            currentChanceIndex = 0;
            // After the wrap, the next call reads slot 0 of the reshuffled array.
            instance.shuffleChanceCards();
        }

        return tmpCard;
    }

    /// <summary>
    /// Applies a card to the given player. Jail, escape and move cards return early, so their
    /// ownMoney and othersMoney are never applied. For example, the "Move 6 steps" card's -1000 is
    /// ignored.
    /// </summary>
    public static void useCard(Card cardObject, int playerId){

        // The broadcast is gated on the current player's model, not on playerId's. The English
        // text is sent as the card's identity, so it does not depend on the local language.
        if (PawnController.getCurrentPlayer ().getModel ().isNeededToDoRPC ()) {
            // The broadcast happens before any effect is applied locally.
            OnlineController.photonViewInstance.RPC ("cardTaken", PhotonTargets.Others, new object[]{ playerId, cardObject.textEnglish });
        }

        // PhotonTargets.Others sends the RPC to the other clients and not to this one, so this
        // client applies the effects only here. The flag checks below run in a fixed order: escape
        // card, jail, move, then money. A card with several flags set gets only the first match.
        if (cardObject.outOfJailCard) {
            // The jail card goes to the player chosen by playerId, which can differ from the
            // current player that gated the broadcast.
            PawnController.getPlayer (playerId).getModel ().addJailCard ();
            return;
        }

        if (cardObject.goToJailCard) {
            // The model is marked as in jail before the coroutine starts, so the goToJail
            // coroutine already sees that state from its first step.
            PawnController.getPlayer (playerId).getModel ().setInJail (true);
            // The coroutine is named by a string, so the name must exactly match a coroutine
            // method on the pawn's script. The compiler does not check it, and useCard returns
            // without waiting for the coroutine.
            PawnController.getPlayer (playerId).StartCoroutine ("goToJail");
            return;
        }

        if (cardObject.moveCard) {
            if (cardObject.payDouble) {
                // This is set before the move coroutine starts, so anything run from that
                // coroutine already sees doubleRent as true. Of the shown cards, only the chest
                // card "Go To Railway," sets payDouble.
                instance.doubleRent = true;
            }
            // A card with both moveSteps 0 and moveToLand 0 flies to index 0.
            if (cardObject.moveSteps > 0) {
                // The string form of StartCoroutine takes a single argument, so flySteps gets only
                // the step count. Example: "Move 8 steps forward" passes 8.
                PawnController.getPlayer (playerId).StartCoroutine ("flySteps", cardObject.moveSteps);
            } else {
                // flyTo gets the board index. "Travel To USA" passes 39, "Go to Brazil" passes 11,
                // and both "Go to Start" cards pass 0.
                PawnController.getPlayer (playerId).StartCoroutine ("flyTo", cardObject.moveToLand);
            }
            return;
        }

        // Opponents are the first numberOfPlayers pawns, skipping the bankrupt ones and the
        // drawer. The drawer's change is the opposite of the total paid to them. Example: 4
        // players, 1 bankrupt, othersMoney 250 gives the two live opponents +250 each and the
        // drawer -500.
        if (cardObject.othersMoney != 0) {
            // Worked example: the birthday chest card has othersMoney -300. With three live
            // opponents, each gets addCash(-300), so count is 3 and the drawer gets -(-300) * 3 =
            // 900. With no live opponent, count stays 0 and the drawer's cash changes by 0.
            int count = 0;
            // Only the first GameManager.instance.numberOfPlayers entries of pawns are visited, so
            // pawns must have at least that many entries.
            for (int i = 0; i < GameManager.instance.numberOfPlayers; i++) {
                // Players are matched by model id, not by array position.
                if (!PawnController.instance.pawns [i].getModel ().getIsBankrupt () && PawnController.instance.pawns [i].getModel ().getId () != PawnController.getPlayer (playerId).getModel ().getId ()) {
                    // othersMoney goes through unchanged. A positive value adds to the opponent,
                    // and a negative value takes from them.
                    PawnController.instance.pawns [i].getModel ().addCash (cardObject.othersMoney);
                    // count rises only when an opponent actually received addCash, so it always
                    // equals the number of transfers made in this loop.
                    count++;
                }
            }

            // The count is taken after the loop, so the drawer's change matches exactly what was
            // paid out.
            PawnController.getPlayer (playerId).getModel ().addCash (-cardObject.othersMoney * count);
        }

        // This runs after othersMoney, so a card with both set applies the two changes one after
        // the other.
        if (cardObject.ownMoney != 0) {
            // None of the shown cards sets both ownMoney and othersMoney. Every card with
            // othersMoney has ownMoney 0, so in practice only one of the two money steps does
            // anything.
            PawnController.getPlayer (playerId).getModel ().addCash (cardObject.ownMoney);
        }
    }

    // chest, chance
    public void moveCardToEndIfNeeded(string type, int index){
        // type is compared exactly with "chance". Any other string, including "chest", selects the
        // chest branch.
        if (type == "chance") {
            // Only runs when index is at or past the current deal position; otherwise nothing
            // changes.
            if (index >= currentChanceIndex) {
                // Adjacent swaps carry the taken card to the last slot, and each later card shifts
                // one place toward the front. Example: length 5, position 2, index 3,
                // [a,b,c,d,e] becomes [a,b,c,e,d].
                for (int i = index; i < chances.Length - 1; i++) {
                    Card tmpCard = chances [i];
                    chances [i] = chances [i + 1];
                    chances [i + 1] = tmpCard;
                }
            }
        } else {
            // Same logic as the chance branch, checked against the chest position. Example:
            // position 0, index 0 in the 27-card chest deck runs 26 swaps and carries chests[0] to
            // chests[26].
            if (index >= currentChestIndex) {
                for (int i = index; i < chests.Length - 1; i++) {
                    Card tmpCard = chests [i];
                    chests [i] = chests [i + 1];
                    chests [i + 1] = tmpCard;
                }
            }
        }
    }

    /// <summary>
    /// Fisher-Yates shuffle. Slot i swaps with a random slot from i to the end, so every order is
    /// equally likely.
    /// </summary>
    public void shuffleChestCards() {
        // An empty array skips the loop, and a one-card array only swaps slot 0 with itself.
        for (int i = 0; i < chests.Length; i++) {
            Card tmpCard = chests[i];
            // The integer Random.Range excludes its maximum, so the pick stays within the array.
            // On the last iteration a slot swaps with itself.
            int randomIndex = UnityEngine.Random.Range(i, chests.Length);
            chests[i] = chests[randomIndex];
            chests[randomIndex] = tmpCard;
        }
    }

    /// <summary>
    /// Same Fisher-Yates shuffle as shuffleChestCards, applied to chances.
    /// </summary>
    public void shuffleChanceCards() {
        // Example with 3 cards: at i=0 the pick is from 0 to 2, at i=1 from 1 to 2, at i=2 only 2.
        // That gives 3 × 2 × 1 = 6 equally likely paths for the 6 possible orders.
        for (int i = 0; i < chances.Length; i++) {
            Card tmpCard = chances[i];
            int randomIndex = UnityEngine.Random.Range(i, chances.Length);
            chances[i] = chances[randomIndex];
            chances[randomIndex] = tmpCard;
        }
    }

    /// <summary>
    /// Replaces chances with a new array in the order written below. Calling it after Start leaves
    /// the deck unshuffled until the next wrap, while currentChanceIndex keeps its old value.
    /// </summary>
    public void setupChanceCards()
    {
        // The array size must equal the number of cards filled in below. An unfilled slot would
        // stay a default Card with null texts and no effect.
        chances = new Card[29];

        // One local is reused for every card. Each card starts from new Card(), which resets every
        // field to its default, and then sets all fourteen fields explicitly, so no value carries
        // over from the card before.
        Card tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Pay 0.25M to each player";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Заплатите 0.25M каждому игроку";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = 0;
        // Positive othersMoney: the drawer pays 250 to each live opponent.
        tmpCard.othersMoney = 250;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        // Slot numbers here set only the order before Start shuffles the deck, so nothing depends
        // on a card staying in a given slot.
        chances [0] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Get 0.25M from each player";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Получите 0.25M от каждого игрока";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = 0;
        // Negative othersMoney: the drawer collects 250 from each live opponent.
        tmpCard.othersMoney = -250;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        // This card has the same effect as the "You are announced as the best Businessman" card in
        // slot 17. Only the text differs.
        chances [1] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Use this card to escape from jail";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Эта карта позволит Вам выйти из тюрьмы";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = 0;
        tmpCard.othersMoney = 0;
        // This card returns before any money or move is handled; it only adds a jail card.
        tmpCard.outOfJailCard = true;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        // The only card in either deck with outOfJailCard set.
        chances [2] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Travel To USA";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Путешествие В США";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = 0;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = true;
        tmpCard.moveSteps = 0;
        // moveSteps is 0, so useCard uses this index and sends the pawn to board index 39 through
        // flyTo.
        tmpCard.moveToLand = 39;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = false;
        chances [3] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You are accused in crime,";
        // A two-line card: the second line sits in text2English and text2Russian and is not empty.
        tmpCard.text2English = "Go to Jail";
        tmpCard.textRussian = "Вы обвиняетесь в криминальной сделке,";
        tmpCard.text2Russian = "Отправляйтесь в тюрьму";

        tmpCard.ownMoney = 0;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        // goToJail returns before money or moves are handled.
        tmpCard.goToJailCard = true;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        // The only chance card with goToJailCard set. The chest deck holds one more.
        chances [4] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Repair your properties.";
        tmpCard.text2English = "Pay 1.00M";
        tmpCard.textRussian = "Вы должны отремонтировать свою недвижимость.";
        tmpCard.text2Russian = "Заплатите 1.00M";

        // No jail or move flag is set, so useCard applies this -1000 to the drawer.
        tmpCard.ownMoney = -1000;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        chances [5] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Move 6 steps forward";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Пройдите 6 шагов вперед";
        tmpCard.text2Russian = string.Empty;

        // This money value is never applied, because moveCard returns first.
        tmpCard.ownMoney = -1000;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = true;
        // Since 6 is above 0, useCard calls flySteps and moveToLand is not used.
        tmpCard.moveSteps = 6;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = false;
        chances [6] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Pay Taxes 2.50M";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Заплатите налоги 2.50M";
        tmpCard.text2Russian = string.Empty;

        // -2500 is the largest single loss on a chance card.
        tmpCard.ownMoney = -2500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        chances [7] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Go to Start";
        tmpCard.text2English = "Get 3.00M";
        tmpCard.textRussian = "Пройдите в Старт ";
        tmpCard.text2Russian = "Получите 3.00M";

        tmpCard.ownMoney = 0;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = true;
        tmpCard.moveSteps = 0;
        // With moveSteps 0, the pawn flies to index 0. ownMoney is 0 here, so the card applies no
        // money itself.
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        chances [8] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Congrats!";
        tmpCard.text2English = "You have received a 2.50M inheritance";
        tmpCard.textRussian = "Поздравляем!";
        tmpCard.text2Russian = "Вы получили наследство 2.50M";

        // Added to the drawer, because no jail or move flag is set on this card.
        tmpCard.ownMoney = 2500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        chances [9] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Get 0.25M as a gift";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Получите в подарок 0.25M";
        tmpCard.text2Russian = string.Empty;

        // 250 matches the 0.25M in the text.
        tmpCard.ownMoney = 250;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        chances [10] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You are late from work.";
        tmpCard.text2English = "Pay 0.50M penalty";
        tmpCard.textRussian = "Вы опоздали на работу";
        tmpCard.text2Russian = "Заплатите штраф 0.50M";

        tmpCard.ownMoney = -500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        chances [11] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You are lucky today.";
        tmpCard.text2English = "Receive 1.00M from the bank";
        tmpCard.textRussian = "Вам сегодня везет!";
        tmpCard.text2Russian = "Получите 1.00M из банка";

        // Adds 1000 to the drawer's cash.
        tmpCard.ownMoney = 1000;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        chances [12] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Pay taxes 0.50M";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Заплатите налоги 0.50M";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = -500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        chances [13] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Move 8 steps forward";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Пройдите 8 шагов вперед";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = 0;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = true;
        // A value of 8 is passed to flySteps as its only argument.
        tmpCard.moveSteps = 8;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = false;
        chances [14] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You have been accused of fraud.";
        tmpCard.text2English = "Pay 0.25M to each player";
        tmpCard.textRussian = "Вы обвиняетесь в мошенничестве";
        tmpCard.text2Russian = "Заплатите 0.25M каждому игроку";

        tmpCard.ownMoney = 0;
        // Same effect as the card in slot 0, with different text: the drawer pays 250 to each live
        // opponent.
        tmpCard.othersMoney = 250;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        chances [15] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You are participating in charity.";
        tmpCard.text2English = "Donate 0.50M";
        tmpCard.textRussian = "Вы участвуете в благотворительной акции";
        tmpCard.text2Russian = "Пожертвуйте 0.50M";

        tmpCard.ownMoney = -500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        chances [16] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You are announced as the best Businessman";
        tmpCard.text2English = "Get 0.25M from each player";
        tmpCard.textRussian = "Вы признаны лучшим бизнесменом";
        tmpCard.text2Russian = "Получите 0.25M с каждого игрока";

        tmpCard.ownMoney = 0;
        // Same effect as the card in slot 1: each live opponent pays 250 and the drawer receives
        // the total.
        tmpCard.othersMoney = -250;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        chances [17] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You won the lottery! Get 1.00M";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Вы выиграли в лоторее! Получите 1.00M";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = 1000;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        chances [18] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Police caught you. Pay 0.50M fee";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Полиция поймала Вас. Заплатите 0.50M штраф";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = -500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        chances [19] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Take a trip to France";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Путешествие во Францию";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = 0;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = true;
        tmpCard.moveSteps = 0;
        // flyTo receives board index 28.
        tmpCard.moveToLand = 28;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = false;
        chances [20] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Bad luck! You lost 1.00M in gambling";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Невезение! Вы проиграли 1.00M в азартных играх";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = -1000;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        chances [21] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Bank error in your favour. Collect 0.50M";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Банковсая ошибка в Вашу пользу. Получите 0.50M";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = 500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        chances [22] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You were robbed";
        tmpCard.text2English = "The damage is 1.00M";
        tmpCard.textRussian = "Вас ограбили.";
        tmpCard.text2Russian = "Вы потеряли 1.00M";

        tmpCard.ownMoney = -1000;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        chances [23] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "There was fire in your Hotels. Pay 1.00M";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Пожар в одном из Ваших Отелей. Заплатите 1.00M";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = -1000;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        chances [24] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Lucky day! New investors give you 2.00M";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Удачный день!";
        // The Russian text is split into two lines while the English fits on one, so text2 is
        // empty only in English.
        tmpCard.text2Russian = "Новые инвесторы сделали вклад в Ваш бизнес 2.00м";

        tmpCard.ownMoney = 2000;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        chances [25] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You sold your house in Miami. Get 2.50M";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Вы продали свой дом в Майами. Получите 2.50М";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = 2500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        chances [26] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Pay your debts 0.50M";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Оплатите долги 0.50M";
        tmpCard.text2Russian = string.Empty;

        // Takes 500 from the drawer.
        tmpCard.ownMoney = -500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        chances [27] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You went to doctor. Pay 0.25M";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Вы посетили врача. Заплатите 0.25М";
        tmpCard.text2Russian = string.Empty;

        // -250 is the smallest chance-card amount.
        tmpCard.ownMoney = -250;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        // Slot 28 is the 29th element, which fills the array that was sized 29.
        chances [28] = tmpCard;

    }

    /// <summary>
    /// Fills a new 27-slot chest array in the same way as setupChanceCards. Awake calls it right
    /// after that method, so both decks exist before Start.
    /// </summary>
    public void setupChestCards()
    {
        // The size must equal the number of chest cards filled in below.
        chests = new Card[27];

        // The same reuse of one local as in setupChanceCards: each card begins from new Card() and
        // sets all of its fields.
        Card tmpCard;
       
        tmpCard = new Card ();
        tmpCard.textEnglish = "Get 0.3M from each player";
        tmpCard.text2English = "as your Birthday gift";
        tmpCard.textRussian = "Сегодня у Вас День Рождения!";
        tmpCard.text2Russian = "Получите в подарок по 0.3M с каждого игрока";

        tmpCard.ownMoney = 0;
        // Negative othersMoney, so the drawer collects 300 from each live opponent.
        tmpCard.othersMoney = -300;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        // The only chest card that moves money between players.
        chests [0] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You are accused in criminal activities,";
        tmpCard.text2English = "Go to Jail";
        tmpCard.textRussian = "Вы обвиняетесь в криминальной деятельности ";
        tmpCard.text2Russian = "Отправляйтесь в тюрьму";

        tmpCard.ownMoney = 0;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        // The only chest card with goToJailCard set, which matches the single jail card in the
        // chance deck.
        tmpCard.goToJailCard = true;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        chests [1] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Go To Railway,";
        tmpCard.text2English = "pay double rent if owned";
        tmpCard.textRussian = "Отправляйтесь в Железную дорогу";
        tmpCard.text2Russian = "Платите двойную плату, если это чья-то собственность";

        tmpCard.ownMoney = 0;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = true;
        tmpCard.moveSteps = 0;
        // flyTo receives board index 5 because moveSteps is 0.
        tmpCard.moveToLand = 5;
        // Sets doubleRent before the pawn flies to index 5.
        tmpCard.payDouble = true;
        tmpCard.isPositive = false;
        tmpCard.isNegative = false;
        chests [2] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You have received a 2.00M salary";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Вы получили зарплату 2.00M";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = 2000;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        chests [3] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Go to Brazil";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Отправляйтесь в Бразилию";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = 0;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = true;
        tmpCard.moveSteps = 0;
        // Board index 11 is passed to flyTo.
        tmpCard.moveToLand = 11;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = false;
        chests [4] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Receive a 1.00M insurance";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Получите страховку 1.00M";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = 1000;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        chests [5] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Pay 0.75M";
        tmpCard.text2English = "for accounting services";
        tmpCard.textRussian = "Заплатите 0.75M";
        tmpCard.text2Russian = "за бухгалтерское обслуживание";

        // -750 stands for 0.75M on the same scale of 1000 per 1.00M.
        tmpCard.ownMoney = -750;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        chests [6] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Get 0.50M from Government as an investment";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Получите 0.50M инвестиции от государства";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = 500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        chests [7] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Pay 0.50M to the bank";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Заплатите банку 0.50M";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = -500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        // Takes 500 from the drawer.
        chests [8] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Get 1.00M award";
        tmpCard.text2English = "for your honest game";
        tmpCard.textRussian = "Получите 1.00M вознаграждение";
        tmpCard.text2Russian = "за Вашу честную игру";

        tmpCard.ownMoney = 1000;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        chests [9] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Pay 1.00M";
        tmpCard.text2English = "for your studies";
        tmpCard.textRussian = "Заплатите 1.00M";
        tmpCard.text2Russian = "за Вашу учебу";

        tmpCard.ownMoney = -1000;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        // Takes 1000 from the drawer.
        chests [10] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You have won the Bingo";
        tmpCard.text2English = "Get 2.00M";
        tmpCard.textRussian = "Вы выиграли в Бинго";
        tmpCard.text2Russian = "Получите 2.00M";

        tmpCard.ownMoney = 2000;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        // Adds 2000 to the drawer.
        chests [11] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Go to Start";
        tmpCard.text2English = "Get 3.00M";
        tmpCard.textRussian = "Пройдите в Старт";
        tmpCard.text2Russian = "Получите 3.00M";

        tmpCard.ownMoney = 0;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = true;
        tmpCard.moveSteps = 0;
        // This is the same Start move as the chance deck's "Go to Start" card: flyTo index 0, with
        // no money from the card itself.
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        // Slot 12 holds the chest deck's only move card without payDouble other than "Go to
        // Brazil".
        chests [12] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You have lost 1.00M in trades";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Вы потеряли 1.00M на торговли акциями";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = -1000;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        // Takes 1000 from the drawer.
        chests [13] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Get 0.50M for your good service";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Получите 0.50M за Ваши хорошее обслуживание";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = 500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        // Adds 500 to the drawer.
        chests [14] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You are accused in corruption";
        tmpCard.text2English = "Pay 2.00M";
        tmpCard.textRussian = "Вы обвиняетесь в корупции";
        tmpCard.text2Russian = "Заплатите 2.00M";

        tmpCard.ownMoney = -2000;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        // -2000 is the largest single loss in the chest deck.
        chests [15] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You repaired your car";
        tmpCard.text2English = "Pay 0.50M";
        tmpCard.textRussian = "Вы отремонтировали машину.";
        tmpCard.text2Russian = "Заплатите 0.50M";

        tmpCard.ownMoney = -500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        // Takes 500 from the drawer.
        chests [16] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You are participating in charity";
        tmpCard.text2English = "Donate 1.00M";
        tmpCard.textRussian = "Вы участвуете в благотворительной акции";
        tmpCard.text2Russian = "Пожертвуйте 1.00M";

        tmpCard.ownMoney = -1000;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        chests [17] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Pay taxes 0.75M";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Заплатите налоги 0.75M";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = -750;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        // -750 for 0.75M.
        chests [18] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Your houses and hotels brings you 1.50M income";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Ваши дома и отели приносит Вам доход 1.50М";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = 1500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        // 1500 stands for 1.50M.
        chests [19] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Pay phone bill 0.50M";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Оплатите счет за телефон 0.50M";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = -500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        chests [20] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You get 1.50M from sales of your stocks";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "От продажи ваших акций Вы получаете 1.50M";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = 1500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        // Adds 1500 to the drawer.
        chests [21] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Pay for health insurance 0.50M";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Платите за медицинскую страховку 0.50M";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = -500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        chests [22] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You bought a luxury car. Pay 0.75M";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Вы купили дорогую машину. Заплатите 0.75M";
        tmpCard.text2Russian = string.Empty;

        tmpCard.ownMoney = -750;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        // Takes 750 from the drawer.
        chests [23] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "Bank pays dividend 2.00M";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Банк выплачивает Вам \u200B\u200Bдивиденд2 1.00M";
        tmpCard.text2Russian = string.Empty;

        // Adds 2000 to the drawer, because no jail or move flag is set.
        tmpCard.ownMoney = 2000;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = true;
        tmpCard.isNegative = false;
        chests [24] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You bought new yacht. Pay 1.50M";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Вы купили новую яхту. Заплатите 1.50М";
        tmpCard.text2Russian = string.Empty;

        // -1500 stands for 1.50M.
        tmpCard.ownMoney = -1500;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        chests [25] = tmpCard;

        tmpCard = new Card ();
        tmpCard.textEnglish = "You lent 0.10M to a friend";
        tmpCard.text2English = string.Empty;
        tmpCard.textRussian = "Вы дали в долг другу 0.10М";
        tmpCard.text2Russian = string.Empty;

        // -100, standing for 0.10M, is the smallest amount on any card in either deck.
        tmpCard.ownMoney = -100;
        tmpCard.othersMoney = 0;
        tmpCard.outOfJailCard = false;
        tmpCard.goToJailCard = false;
        tmpCard.moveCard = false;
        tmpCard.moveSteps = 0;
        tmpCard.moveToLand = 0;
        tmpCard.payDouble = false;
        tmpCard.isPositive = false;
        tmpCard.isNegative = true;
        // Slot 26 is the 27th element, which fills the array that was sized 27.
        chests [26] = tmpCard;

    }

}
