/// <summary>
/// The magic powder composing gear of a tier costs.
/// </summary>
public class GearComposeRecipe
{
	public GearComposeRecipe(int nTier, int nMagicPowder)
	{
		Tier = nTier;
		MagicPowder = nMagicPowder;
	}

	public int Tier { get; private set; }
	public int MagicPowder { get; private set; }
}
