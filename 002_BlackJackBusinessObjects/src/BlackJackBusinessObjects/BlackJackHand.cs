/*
 * Holds the dealt cards and totals their scores, counting aces as 11 at first.
 */
using System.Collections;

namespace BlackJackBusinessObjects
{
	public class BlackJackHand
	{
		public ArrayList Cards = new ArrayList();
		
		public int ScoreHand()
		{
			int totalScore = 0;
			int numOfAces = 0;

			foreach (BlackJackCard card in Cards)
			{
				totalScore += card.Score;
				if (card.Score == 11)
				{
					numOfAces++;
				}
			}

			// Each ace drops from 11 to 1 only while the total exceeds 21; ace, ace, 9 give 31,
			// then 21.
			while (totalScore > BlackJackModule.BLACKJACK_SCORE && numOfAces > 0)
			{
				totalScore -= 10;
				numOfAces--;
			}

			return totalScore;
		}
	}
}
