/*
 * IUserProfile data holder made only of settable auto-properties, with no behavior of its own.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class JALTELIOSocialLocalUserProfile : IUserProfile
{

	//IUserProfile
	public string userName { get; set;}
	public string id { get; set;}
	public bool isFriend { get; set;}
	public UserState state { get; set;}
	public Texture2D image { get; set;}

	
}
