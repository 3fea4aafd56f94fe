namespace EldaDor
{
	/// <summary>What the player owns of one rider: the rider, the outfits after the first, and the outfit worn.</summary>
	public class CharacterProgress
	{
		public bool isPurchased;
		public bool isSecondOutfitPurchased;
		public bool isThirdOutfitPurchased;
		public bool isFourthOutfitPurchased;
		public bool isFifthOutfitPurchased;
		public int outfitIndex;

		public int GetPurchasedOutfitCount()
		{
			int count = 0;
			if (isSecondOutfitPurchased) count++;
			if (isThirdOutfitPurchased) count++;
			if (isFourthOutfitPurchased) count++;
			if (isFifthOutfitPurchased) count++;
			return count;
		}
	}
}
