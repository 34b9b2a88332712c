/*
 * Turns a card number from the shoe into a suit name, a rank name and a blackjack score, and
 * records whether the card is dealt face up.
 */
namespace BlackJackBusinessObjects
{
	public class BlackJackCard
	{
		private byte cardNo;
		
		private string suitValue;
		public string Suit
		{
			get{return this.suitValue;}
		}
		
		private string valueValue;
		public string Value
		{
			get{return this.valueValue;}
		}

		/// <summary>
		/// Score comes from cardNo % 13: remainder 12 scores 11, remainders 9 to 11 score 10, and 0
		/// to 8 score the remainder plus 2; card 25 gives 12, so 11.
		/// </summary>
		public int Score
		{
			get
			{
				int cardValue = cardNo % 13;
				int cardScore;
				switch(cardValue)
				{
					case 12:
						cardScore = 11;
						break;
					case 11:
					case 10:
					case 9:
						cardScore = 10;
						break;
					default:
						cardScore = cardValue + 2;
						break;
				}
				return cardScore;
			}
		}
		/// <summary>
		/// Only the hole card is dealt with this false; the one-argument constructor makes cards
		/// face up.
		/// </summary>
		public bool FaceUp = false;

		public BlackJackCard(byte cardIn, bool isFaceUp)
		{
			cardNo     = cardIn;
			FaceUp = isFaceUp;

			// Compute the value of the card based on the card number (modulus 13, and switch)
			// Compute the suit of the card based on the card number / 13

			switch ( (cardIn - 1) / 13 )
			{
				// Suit uses (cardIn - 1) / 13, so numbers 1 to 13 are clubs; card 25 gives 24 / 13
				// = 1, spades.
				case 0:
					suitValue = "clubs";
					break;
				case 1:
					suitValue = "spades";
					break;
				case 2:
					suitValue = "hearts";
					break;
				case 3:
					suitValue = "diamonds";
					break;
			}

			// Rank uses cardIn % 13 like Score, so card 25 gives "ace" and card 13 gives "2".
			switch (cardIn % 13 )
			{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4: 
				case 5:
				case 6:
				case 7:
				case 8:
					valueValue = (cardIn % 13 + 2).ToString();
					break;
				case 9:
					valueValue = "jack";
					break;
				case 10:
					valueValue = "queen";
					break;
				case 11:
					valueValue = "king";
					break;
				case 12:
					valueValue = "ace";
					break;
			}
		}

		public BlackJackCard(byte cardIn) : this(cardIn, true)
		{
		}
	}
}
