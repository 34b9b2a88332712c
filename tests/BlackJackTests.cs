/*
 * Checks the blackjack library through its game, hand, card and shoe classes. A recording screen
 * logs each announcement the game makes, and a shoe built from a fixed list of card numbers fixes
 * every deal in advance. Each test can therefore trace bets, scores, modes and the order of
 * announcements through a hand.
 */
using System.Collections.Generic;
using System.Linq;
using BlackJackBusinessObjects;
using Xunit;

namespace Tests
{
	public class BlackJackTests
	{
		// Card numbers: 12 ace, 11 king, 10 queen, 8 ten, 7 nine, 6 eight, 5 seven, 4 six, 2 four.
		private class RecordingUI : IBlackJackUI
		{
			/// <summary>
			/// Every call but DoRedraw is logged, so the lists compared below hold only
			/// announcements.
			/// </summary>
			public List<string> Calls = new List<string>();

			public void DoRedraw() { }
			public void DoSettingBet() { Calls.Add("DoSettingBet"); }
			public void ShowBets() { Calls.Add("ShowBets"); }
			public void DoStartPlayerHand() { Calls.Add("DoStartPlayerHand"); }
			public void DoStartDealerHand() { Calls.Add("DoStartDealerHand"); }
			public void ShowPlayerBust() { Calls.Add("ShowPlayerBust"); }
			public void ShowDealerBust() { Calls.Add("ShowDealerBust"); }
			public void ShowPlayerWins() { Calls.Add("ShowPlayerWins"); }
			public void ShowPlayerLoses() { Calls.Add("ShowPlayerLoses"); }
			public void ShowPlayerBlackJack() { Calls.Add("ShowPlayerBlackJack"); }
			public void ShowDealerBlackJack() { Calls.Add("ShowDealerBlackJack"); }
			public void ShowPush() { Calls.Add("ShowPush"); }
		}

		private RecordingUI ui = new RecordingUI();

		// The cards go to the player, the player, the dealer's hole, the dealer, then to hits and draws.
		private BlackJackGame Deal(params byte[] cards)
		{
			// The constructor already announces DoSettingBet, so the log is cleared to keep only
			// what the deal and later moves announce.
			BlackJackGame game = new BlackJackGame(ui, new CardShoe(cards));
			ui.Calls.Clear();
			game.DoStartHand();
			return game;
		}

		[Fact]
		public void NewGameStartsWithThePotAndTheMinimumBet()
		{
			BlackJackGame game = new BlackJackGame(ui, new CardShoe(new byte[] { 8, 7, 6, 5 }));
			Assert.Equal(new[] { "DoSettingBet" }, ui.Calls);
			game.DoIncreaseBet();
			game.DoStartHand();
			game.DoNewGame();
			Assert.Equal(500, game.Pot);
			Assert.Equal(5, game.Bet);
			Assert.Equal(GameMode.SettingBet, game.Mode);
		}

		[Fact]
		public void TheBetChangesOnlyWhileSettingItWithinThePot()
		{
			BlackJackGame game = new BlackJackGame(ui, new CardShoe(new byte[] { 8, 7, 6, 5 }));
			game.DoIncreaseBet();
			Assert.Equal(10, game.Bet);
			game.DoDecreaseBet();
			game.DoDecreaseBet();
			game.DoDecreaseBet();
			Assert.Equal(0, game.Bet);
			// Trace so far: 5 raised to 10, then lowered to 5, 0 and no further. With the pot set
			// to 10, a raise takes 0 to 5 and a second raise to 10 is refused.
			game.Pot = 10;
			game.DoIncreaseBet();
			Assert.Equal(5, game.Bet);
			game.DoIncreaseBet();
			Assert.Equal(5, game.Bet);
			// Six bet calls give four ShowBets, one for each change; the lower at 0 and the
			// refused raise announce nothing.
			Assert.Equal(4, ui.Calls.Count(call => call == "ShowBets"));
			game.DoStartHand();
			game.DoIncreaseBet();
			game.DoDecreaseBet();
			Assert.Equal(5, game.Bet);
		}

		[Fact]
		public void DealTakesTheBetAndGivesTwoCardsEachTheHoleCardDown()
		{
			// Player 8 and 7 (ten, nine) make 19; dealer hole 6 (eight) and up card 5 (seven) make
			// 15; the bet of 5 leaves 495.
			BlackJackGame game = Deal(8, 7, 6, 5);
			Assert.Equal(495, game.Pot);
			Assert.Equal(GameMode.PlayerActive, game.Mode);
			Assert.Equal(19, game.player.ScoreHand());
			Assert.Equal(15, game.dealer.ScoreHand());
			Assert.False(((BlackJackCard)game.dealer.Cards[0]).FaceUp);
			Assert.True(((BlackJackCard)game.dealer.Cards[1]).FaceUp);
		}

		[Fact]
		public void DealSettlesBlackJacksAtOnce()
		{
			// Each blackjack ends the hand at once with no player turn. Dealer ace and king beat
			// 19 and take the bet; two blackjacks push; the player's lone blackjack pays even
			// money, 505.
			Assert.Equal(495, Deal(8, 7, 12, 11).Pot);
			Assert.Equal(new[] { "ShowDealerBlackJack", "DoSettingBet" }, ui.Calls);
			Assert.Equal(500, Deal(12, 11, 51, 10).Pot);
			Assert.Equal(new[] { "ShowPush", "DoSettingBet" }, ui.Calls);
			Assert.Equal(505, Deal(12, 11, 8, 7).Pot);
			Assert.Equal(new[] { "ShowPlayerBlackJack", "DoSettingBet" }, ui.Calls);
		}

		[Fact]
		public void HitAddsACardStaysAtTwentyOneAndBustsOverIt()
		{
			// Player 5 and 4 (seven, six) make 13. Hitting 2 (a four) gives 17, 13 (a two) gives
			// 19, and 8 (a ten) gives 29, a bust that costs the bet.
			BlackJackGame game = Deal(5, 4, 8, 7, 2, 13, 8);
			game.DoHitPlayer();
			Assert.Equal(3, game.player.Cards.Count);
			Assert.Equal(GameMode.PlayerActive, game.Mode);
			game.DoHitPlayer();
			Assert.Equal(19, game.player.ScoreHand());
			game.DoHitPlayer();
			Assert.Equal(29, game.player.ScoreHand());
			Assert.Equal(495, game.Pot);
			Assert.Equal(GameMode.SettingBet, game.Mode);
			Assert.Equal("ShowPlayerBust", ui.Calls[ui.Calls.Count - 2]);

			// A hit of 6 (an eight) takes 13 to exactly 21, which ends the turn at once: the hole
			// card turns, and 21 beats the dealer's 19.
			game = Deal(5, 4, 8, 7, 6);
			game.DoHitPlayer();
			Assert.True(((BlackJackCard)game.dealer.Cards[0]).FaceUp);
			Assert.Contains("ShowPlayerWins", ui.Calls);
			Assert.Equal(505, game.Pot);
		}

		[Fact]
		public void StayTurnsTheHoleCardAndTheDealerDrawsToSeventeen()
		{
			// Dealer hole 4 (a six) and up 5 (a seven) make 13; drawing 2 (a four) reaches 17,
			// where the dealer stands, and the player's 19 wins.
			BlackJackGame game = Deal(8, 7, 4, 5, 2);
			game.DoPlayerStay();
			Assert.True(((BlackJackCard)game.dealer.Cards[0]).FaceUp);
			Assert.Equal(3, game.dealer.Cards.Count);
			Assert.Equal(17, game.dealer.ScoreHand());
			Assert.Equal(new[] { "DoStartPlayerHand", "DoStartDealerHand", "ShowPlayerWins", "DoSettingBet" }, ui.Calls);
			Assert.Equal(505, game.Pot);
		}

		[Fact]
		public void StaySettlesDealerBustLossAndPush()
		{
			// Dealer 15 draws 8 (a ten) and busts at 25.
			BlackJackGame game = Deal(8, 7, 6, 5, 8);
			game.DoPlayerStay();
			Assert.Equal(505, game.Pot);
			Assert.Contains("ShowDealerBust", ui.Calls);
			// Sixty raises take the bet from 5 to 305; the player's 19 loses to the dealer's ten
			// and king, 20, leaving 195.
			game = new BlackJackGame(ui, new CardShoe(new byte[] { 8, 7, 8, 11, 8, 7, 6, 5 }));
			for (int raise = 0; raise < 60; raise++)
				game.DoIncreaseBet();
			game.DoStartHand();
			game.DoPlayerStay();
			Assert.Equal(195, game.Pot);
			Assert.Contains("ShowPlayerLoses", ui.Calls);
			// The lost bet of 305 is more than is left, so the next hand stakes the rest of the pot.
			game.DoStartHand();
			Assert.Equal(0, game.Pot);
			game = Deal(8, 7, 8, 7);
			game.DoPlayerStay();
			Assert.Equal(500, game.Pot);
			Assert.Contains("ShowPush", ui.Calls);
		}

		[Fact]
		public void CardNumbersGiveValueSuitAndScore()
		{
			// Each entry reads number, value, suit and score. The examples fit 13 cards a suit in
			// the order clubs, spades, hearts, diamonds, each running from three up to ace and
			// then two.
			string[] cards = { "12 ace clubs 11", "13 2 clubs 2", "14 3 spades 3", "22 jack spades 10",
				"27 3 hearts 3", "34 10 hearts 10", "51 ace diamonds 11", "52 2 diamonds 2" };
			foreach (string expected in cards)
			{
				string number = expected.Split(' ')[0];
				BlackJackCard card = new BlackJackCard(byte.Parse(number));
				Assert.Equal(expected, number + " " + card.Value + " " + card.Suit + " " + card.Score);
			}
		}

		[Fact]
		public void AnAceDropsToOneOnlyWhileTheHandIsOver21()
		{
			// Ace, ace (25) and nine make 31, and one ace drops to give 21; ace, king and seven
			// make 28, dropping to 18; two aces make 22, dropping to 12; ace and ten stay at 21.
			byte[][] hands = { new byte[] { 12, 25, 7 }, new byte[] { 12, 11, 5 }, new byte[] { 12, 25 }, new byte[] { 12, 8 } };
			int[] scores = { 21, 18, 12, 21 };
			for (int i = 0; i < hands.Length; i++)
			{
				BlackJackHand hand = new BlackJackHand();
				foreach (byte cardNo in hands[i])
					hand.Cards.Add(new BlackJackCard(cardNo));
				Assert.Equal(scores[i], hand.ScoreHand());
			}
		}

		[Fact]
		public void TheShoeReshufflesTheSameCardsWhenItRunsOut()
		{
			// Once its three cards are drawn the shoe refills with the same cards, possibly in
			// another order.
			CardShoe shoe = new CardShoe(new byte[] { 1, 2, 3 });
			Assert.Equal(new byte[] { 1, 2, 3 }, new[] { shoe.NextCardNo(), shoe.NextCardNo(), shoe.NextCardNo() });
			byte[] again = { shoe.NextCardNo(), shoe.NextCardNo(), shoe.NextCardNo() };
			Assert.Equal(new byte[] { 1, 2, 3 }, again.OrderBy(cardNo => cardNo));
		}
	}
}
