/*
 * Runs the blackjack game at the console. Main builds the screen and the game and links them both
 * ways. It then passes each trimmed, lower-cased input line to the matching game command until
 * input ends, while the game calls back into ConsoleBlackJackUI to print the table, the bets and
 * each outcome.
 */
using System;
using BlackJackBusinessObjects;

namespace BlackJackExample
{
	/// <summary>
	/// A console screen for the blackjack library: it prints what the game announces and reads
	/// one command a line from standard input.
	/// </summary>
	public class ConsoleBlackJackUI : IBlackJackUI
	{
		/// <summary>
		/// Main sets this after building the game, because the game is built with this screen;
		/// DoRedraw returns early while it is still null.
		/// </summary>
		public IBlackJackGame Game;

		private static string ShowHand(BlackJackHand hand)
		{
			string text = "";
			// A hole card that is still face down prints as a placeholder, so its value is not
			// shown before the dealer turns it.
			foreach (BlackJackCard card in hand.Cards)
				text += card.FaceUp ? " " + card.Value + " of " + card.Suit : " [face down]";
			return text;
		}

		public void DoRedraw()
		{
			if (Game == null)
				return;
			Console.WriteLine("Dealer:" + ShowHand(Game.dealer));
			Console.WriteLine("Player:" + ShowHand(Game.player) + " (" + Game.player.ScoreHand() + ")");
			ShowBets();
		}

		public void DoSettingBet() { Console.WriteLine("Set your bet: raise, lower or deal."); }
		public void ShowBets() { Console.WriteLine("Pot: " + Game.Pot + "  Bet: " + Game.Bet); }
		public void DoStartPlayerHand() { Console.WriteLine("Your turn: hit or stay."); }
		public void DoStartDealerHand() { Console.WriteLine("The dealer plays."); }
		public void ShowPlayerBust() { Console.WriteLine("You bust."); }
		public void ShowDealerBust() { Console.WriteLine("The dealer busts: you win."); }
		public void ShowPlayerWins() { Console.WriteLine("You win."); }
		public void ShowPlayerLoses() { Console.WriteLine("You lose."); }
		public void ShowPlayerBlackJack() { Console.WriteLine("Blackjack! You win."); }
		public void ShowDealerBlackJack() { Console.WriteLine("The dealer has blackjack."); }
		public void ShowPush() { Console.WriteLine("Push."); }
	}

	public static class Program
	{
		public static void Main()
		{
			ConsoleBlackJackUI ui = new ConsoleBlackJackUI();
			BlackJackGame game = new BlackJackGame(ui);
			ui.Game = game;
			ui.ShowBets();
			string line;
			// ReadLine gives null at the end of input, which ends the program; a blank line
			// matches the empty case and does nothing.
			while ((line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line.Trim());
				// Commands are matched after trimming and lower-casing, so " Hit " and "HIT" both
				// hit; any other word prints the command list.
				switch (line.Trim().ToLowerInvariant())
				{
					case "raise": game.DoIncreaseBet(); break;
					case "lower": game.DoDecreaseBet(); break;
					case "deal": game.DoStartHand(); break;
					case "hit": game.DoHitPlayer(); break;
					case "stay": game.DoPlayerStay(); break;
					case "new": game.DoNewGame(); break;
					case "": break;
					default: Console.WriteLine("Commands: raise, lower, deal, hit, stay, new."); break;
				}
			}
		}
	}
}
