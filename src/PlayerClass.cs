/*
 * One player's data: the name it was built with and the character chosen in the character menu.
 */


public class PlayerClass
{
	
	public string mName;
	public JalleTix_Manager.CharactersTypes mCharacterType;
	
	public PlayerClass(string name)
	{
		mName = name;
	}
	
}
