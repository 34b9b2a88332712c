/*
 * Holds the blackjack target total and the bet each new game starts with.
 */
namespace BlackJackBusinessObjects
{
	public class BlackJackModule
	{
		public const int BLACKJACK_SCORE = 21;
		public const int MINIMUM_BET = 5; 
	}
}
