/*
 * Supplies card numbers 1 to 52 from one or more decks in shuffled order, reshuffling the same
 * cards in place once every card has been dealt.
 */
using System;

namespace BlackJackBusinessObjects
{

	public class CardShoe
	{
		private byte[] decks;
		private int nextCard;
		private int noOfDecks = 1;
		private bool testShoe = false;

		public bool TestShoe
		{
			get{return testShoe;}
		}

		private void makeShoe()
		{
			decks = new byte[noOfDecks * 52];
			int cardIndex = 0;
			for (int i = 0; i < noOfDecks; i++)
			{
				for (byte cardNo = 1; cardNo < 53; cardNo++)
				{
					decks[cardIndex] = cardNo;
					cardIndex++;
				} // for each card
			}// for each deck
			nextCard = 0;
		}

		private void shuffleShoe()
		{
			Random rand = new Random();
			byte tempCard;
			int randNo1;
			int randNo2;

			for (int i = 0; i < decks.Length; i++)
			{
				// Each pass swaps two randomly chosen slots, which may be the same slot.
				randNo1 = rand.Next(decks.Length);
				randNo2 = rand.Next(decks.Length);
				tempCard = decks[randNo1];
				decks[randNo1] = decks[randNo2];
				decks[randNo2] = tempCard;
			} // for each card in the shoe
			nextCard = 0;
		} // shuffleShoe

		public byte NextCardNo()
		{
			// No card is ever removed, so reaching the end reshuffles the shoe and restarts at
			// index 0.
			if (nextCard == decks.Length)
			{
				this.shuffleShoe();
			} // if we just ran out.......
			return decks[nextCard++];
		}

		public CardShoe(int noOfDecks)
		{
			this.noOfDecks = noOfDecks;
			makeShoe();
			shuffleShoe();
			testShoe = false;
		}

		public CardShoe() : this(1)
		{
		}

		/// <summary>
		/// A stacked array skips makeShoe and shuffleShoe, so its cards come out in array order
		/// until it runs out.
		/// </summary>
		public CardShoe(byte[] stackedDeck)
		{
			decks = stackedDeck;
			testShoe = true;
		}
	} // class CardShoe
}
