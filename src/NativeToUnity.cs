/*
 * Sits on the NativeUnityManager object that JalleTix_SocialSystem creates, as the place where
 * native-side callbacks would be routed. No native callbacks are used here, so it has no members.
 */
using UnityEngine;


public class NativeToUnity : MonoBehaviour
{
	
}
