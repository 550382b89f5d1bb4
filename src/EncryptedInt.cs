/// <summary>
/// The value is kept combined with a random key, never plainly.
/// </summary>
public class EncryptedInt
{
	private static System.Random random = new System.Random();

	private int key;
	private int data;

	public EncryptedInt(int value)
	{
		Value = value;
	}

	public int Value
	{
		get { return data ^ key; }
		set
		{
			key = random.Next();
			data = value ^ key;
		}
	}
}
