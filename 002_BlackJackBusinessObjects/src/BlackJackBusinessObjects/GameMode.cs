/*
 * Phases of a hand: choosing a bet, then the player's turn, then the dealer's turn.
 */
namespace BlackJackBusinessObjects
{
	public enum GameMode
	{
		SettingBet,
		PlayerActive,
		DealerActive
	}
}
