/*
 * Sets up the properties system when the object awakes, registering the customizer first and then
 * loading the properties and sending them to the native side.
 */
using Gree.Unity;
using Gree.Unity.Controller;
using UnityEngine;

public class RenderLoop : MonoBehaviour
{

  private eNavScreen navScreen;

  void InitializeWithConfiguration(bool initSuccess)
  {
  }
  void Awake()
  {
    // Properties初期化
    // ネイティブ側に引き渡すプロパティをカスタマイズする必要がある場合は、
    // 本メソッドの実行前に、独自のIPropertiesCustomizationクラスを用いて
    // Properties.PropertiesCustomizer属性にカスタマイズクラスを設定してください。
    Gree.Unity.OFPropertiesCustomization.InitializePropertiesSystem();

    // プロパティをネイティブ側に送信
    UnityToNativeProperties.LoadAndSendPropertiesToNative(null);

  }
}
