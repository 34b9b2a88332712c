namespace BlackJackBusinessObjects
{
	public interface IBlackJackGame
	{
		void DoDecreaseBet();
		void DoHitPlayer();
		void DoIncreaseBet();
		void DoNewGame();
		void DoPlayerBust();
		void DoPlayerStay();
		void DoStartHand();
		GameMode Mode {get;}
		BlackJackHand	player {get;}
		BlackJackHand	dealer {get;}
		double			Pot {get; set;}
		int				Bet {get; set;}
	}

	// interface the class implements for controlling the display of the game.
	public interface IBlackJackUI
	{
		void DoRedraw();
		void DoSettingBet();
		void ShowBets();
		void DoStartPlayerHand();
		void DoStartDealerHand();
		void ShowPlayerBust();
		void ShowDealerBust();
		void ShowPlayerWins();
		void ShowPlayerLoses();
		void ShowPlayerBlackJack();
		void ShowDealerBlackJack();
		void ShowPush();
	}

	public class BlackJackGame : IBlackJackGame
	{
		public const double INITIAL_POT_VALUE		= 500.00F;
		public const int	INITIAL_BET_CHANGE_VALUE	= 5;

		public CardShoe shoe;
		public BlackJackCard dealerHoleCard;
		private GameMode modeValue = GameMode.SettingBet;
		private IBlackJackUI gameGUI;
		
		public int betChangeValue;
		private int	 betValue;
		private double potValue;
		private BlackJackHand playerValue = new BlackJackHand();
		private BlackJackHand dealerValue = new BlackJackHand();
			
		public BlackJackGame(IBlackJackUI inGameGUI, CardShoe inShoe)
		{
			shoe		= inShoe;
			gameGUI	= inGameGUI;
			DoNewGame();
		} // constructor

		public BlackJackGame(IBlackJackUI inGameGUI) : this(inGameGUI, new CardShoe(1))
		{
		} // constructor

		/// <summary>
		/// Setting the mode first tells the screen layer about the new phase, then stores it, so
		/// handlers still see the old mode.
		/// </summary>
		private GameMode mode
		{
			get
			{
				return this.modeValue;
			}
			set
			{
				switch (value)
				{
					case GameMode.SettingBet:
						gameGUI.DoSettingBet();
						break;
					case GameMode.PlayerActive:
						gameGUI.DoStartPlayerHand();
						break;
					case GameMode.DealerActive:
						gameGUI.DoStartDealerHand();
						break;
				}
				this.modeValue = value;
			} // mode set
		} // mode

		public GameMode Mode 
		{
			get
			{
				return this.modeValue; 
			}
		} // Mode

		public BlackJackHand player
		{
			get 
			{		
				return playerValue; 
			} 
		}

		public BlackJackHand dealer
		{ 
			get 
			{ 
				return dealerValue; 
			} 
		} // dealer


		// Return the current value of the bet for this play. 
		public int Bet
		{
			get 
			{
				return betValue;
			} // get
			set
			{
				betValue = value;
			}
		} // Bet

		// Return the current value of the player's money pile;
		public double Pot
		{
			get 
			{
				return potValue; 
			} // get
			set 
			{
				potValue = value; 
			}
		} // Pot

		private void resetPot()
		{
			this.betChangeValue = INITIAL_BET_CHANGE_VALUE;
			this.Bet = BlackJackModule.MINIMUM_BET;
			this.Pot = INITIAL_POT_VALUE;
		}
		// Increase the bet by the betChangeValue if in the SettingBet Mode
		public void DoIncreaseBet()
		{
			if ( this.mode == GameMode.SettingBet )
			{
				// The bet is only raised while it stays strictly below the pot.
				if ( (Bet + betChangeValue) < Pot )
				{
					Bet += betChangeValue;
					gameGUI.ShowBets();
				}
			}
		}

		// Decrease the bet by the betChangeValue if in the SettingBet Mode
		public void DoDecreaseBet()
		{
			if ( this.mode == GameMode.SettingBet )
			{
				// Lowering stops once the bet is below one step, so the bet never goes negative.
				if ( !(Bet < betChangeValue) )
				{
					Bet -= betChangeValue;
					gameGUI.ShowBets();
				}
			}
		}

		/// <summary>
		/// Adds the bet twice: once to return the stake taken at placement, once as the winnings.
		/// </summary>
		private void DoWinBet()
		{
			// movements here are actually made as a result of the user doing something.
			// so we don't need a property to achieve the enforced single source.
			Pot += Bet;
			Pot += Bet;
			gameGUI.DoRedraw();
		}

		private void DoLoseBet()
		{
			// already took the money from the player at the make bet stage.
			// The bet is capped at what is left in the pot, so the next hand can't stake more.
			if (Bet > Pot)
				Bet = (int)Pot;
		}

		/// <summary>
		/// Returns only the stake taken at placement.
		/// </summary>
		private void DoPushBet()
		{
			this.Pot += Bet;
			gameGUI.DoRedraw();
		}

		/// <summary>
		/// The stake leaves the pot here, when the hand starts, so a loss takes nothing more from it.
		/// </summary>
		private void DoPlaceBet()
		{
			this.Pot -= Bet;
		}

		public void DoNewGame()
		{
			this.resetPot();
			this.mode = GameMode.SettingBet;
			gameGUI.DoRedraw();
		}

		// Start a Hand.
		// Prerequisites
		// A Bet has been set - stored in this.Bet
		public void DoStartHand()
		{ 
			DoPlaceBet();
			player.Cards.Clear();
			dealer.Cards.Clear();
			this.player.Cards.Add(new BlackJackCard(shoe.NextCardNo()));
			this.player.Cards.Add(new BlackJackCard(shoe.NextCardNo()));
			// The dealer's first card is dealt face down and kept so it can be turned up when the
			// player stays.
			dealerHoleCard = new BlackJackCard(shoe.NextCardNo(), false);
			this.dealer.Cards.Add(dealerHoleCard);
			this.dealer.Cards.Add(new BlackJackCard(shoe.NextCardNo()));
			
			// Dealer blackjack is checked before the player's, so two blackjacks push and a lone
			// dealer blackjack wins.
			if (this.dealer.ScoreHand() == BlackJackModule.BLACKJACK_SCORE)
			{
				if (player.ScoreHand() == BlackJackModule.BLACKJACK_SCORE)
				{
					gameGUI.ShowPush();
					this.DoPushBet();
				// do Push display
				}
				else
				{
					gameGUI.ShowDealerBlackJack();
					// DoBlackjack display
					this.DoLoseBet();
				}
				this.mode = GameMode.SettingBet;
				return;
			}
			if (player.ScoreHand() == BlackJackModule.BLACKJACK_SCORE)
			{
				gameGUI.ShowPlayerBlackJack();
				this.DoWinBet();
				this.mode = GameMode.SettingBet;
				return;
			}
			
			this.mode = GameMode.PlayerActive;
			gameGUI.DoRedraw();
		} // DoStartHand

		public void DoHitPlayer()
		{
			if (this.mode == GameMode.PlayerActive)
			{
				this.player.Cards.Add(new BlackJackCard(shoe.NextCardNo()));
				gameGUI.DoRedraw();
				// Reaching 21 ends the player's turn at once and the dealer plays.
				if (this.player.ScoreHand() == BlackJackModule.BLACKJACK_SCORE)
				{
					this.DoPlayerStay();
				}
				// After a stay the mode is SettingBet, so a bust call here does nothing.
				if (this.player.ScoreHand() > BlackJackModule.BLACKJACK_SCORE)
				{
					this.DoPlayerBust();
				}
			}
		} // DoHitPlayer

		public void DoPlayerBust()
		{
			if (this.mode == GameMode.PlayerActive)
			{
				// The mode passes through DealerActive so the screen layer gets its dealer hand
				// notice before the bust is shown.
				this.mode = GameMode.DealerActive;
				this.DoLoseBet();
				gameGUI.ShowPlayerBust();
				this.mode = GameMode.SettingBet;
				// announce dealer's win.
			}
		} // DoPlayerBust

		public void DoPlayerStay()
		{
			if (this.mode == GameMode.PlayerActive)
			{
				dealerHoleCard.FaceUp = true;
				this.mode = GameMode.DealerActive;
				gameGUI.DoRedraw();
				// The pauses let each dealer card show before the next is drawn.
				System.Threading.Thread.Sleep(750);
				// The dealer draws until reaching 17 or more, counting an ace as 11 where that
				// does not bust.
				while (dealer.ScoreHand() < 17)
				{
					dealer.Cards.Add(new BlackJackCard(shoe.NextCardNo()));
					gameGUI.DoRedraw();
					System.Threading.Thread.Sleep(750);
				}
				if (player.ScoreHand() > BlackJackModule.BLACKJACK_SCORE)
				{
					this.DoLoseBet();
					gameGUI.ShowPlayerBust();
					this.mode = GameMode.SettingBet;
				}
				else if (dealer.ScoreHand() > BlackJackModule.BLACKJACK_SCORE)
				{
					this.DoWinBet();
					gameGUI.ShowDealerBust();
					this.mode = GameMode.SettingBet;
				}
				else if (player.ScoreHand() > dealer.ScoreHand())
				{
					this.DoWinBet();
					gameGUI.ShowPlayerWins();
					mode = GameMode.SettingBet;
				}
				else if (player.ScoreHand() < dealer.ScoreHand())
				{
					this.DoLoseBet();
					gameGUI.ShowPlayerLoses();
					this.mode = GameMode.SettingBet;
				}
				else if (player.ScoreHand() == dealer.ScoreHand())
				{
					this.DoPushBet();
					gameGUI.ShowPush();
					this.mode = GameMode.SettingBet;
				}

			}
		} // DoPlayerStay



	} // BlackJackGame

} // BlackJackBusinessObjects
