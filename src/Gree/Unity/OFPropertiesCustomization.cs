/*
 * Supplies one shared properties customizer that points at the GamePreferences/ directory and
 * returns properties unchanged; InitializePropertiesSystem registers it.
 */
using System.Collections;

namespace Gree.Unity
{
  /// <summary>
  /// SDK Properties Customization
  /// </summary>
  public class OFPropertiesCustomization : IPropertiesCustomization
  {
    private static OFPropertiesCustomization _instance = new OFPropertiesCustomization();
    public static OFPropertiesCustomization Instance
    {
      get
      {
        return _instance;
      }
    }
    public string PropertiesDirectory
    {
      get
      {
        return "GamePreferences/";
      }
    }
    public static void InitializePropertiesSystem()
    {
      // RenderLoop calls this before loading and sending properties to native code.
      Properties.PropertiesCustomizer = Instance;
    }
    public Hashtable CustomizeProperties(Hashtable properties)
    {
      //プロパティのカスタマイズ  
      return properties;
    }
  }
}
