/*
 * Picks a random bonus item for this object on Start and shows its icon, avoiding repeats through
 * the hero's UsedBonusInThisRow list and pick counter.
 */
using System;
using System.Linq;
using UnityEngine;

public class BonusRandomDirectlyNoHUD : MonoBehaviour
{
  public tk2dAnimatedSprite BonusIcons;
  public HeroControl.BonusItems mTypeBonus;

  // Use this for initialization
  void Start()
  {
    GetRandomBonusItem();
  }

  // Update is called once per frame
  void Update()
  {

  }

  public void SetBonusIcon(HeroControl.BonusItems mBonus)
  {

    BonusIcons.Play("Icons");
    // Uses the enum value as the frame index in the Icons clip, then stops so that frame stays
    // shown.
    BonusIcons.SetFrame((int)mBonus);
    BonusIcons.Stop();
  }

  public void GetRandomBonusItem()
  {
    int LastUsedBonus = -1;
    // After five picks the row history resets, but the last item is kept aside so the next pick
    // cannot repeat it across the reset.
    if (JalleTix_Manager.Instance.mHeroControl.RealSelectedUsedBonusItemCounter == 5)
    {
      LastUsedBonus = JalleTix_Manager.Instance.mHeroControl.UsedBonusInThisRow[JalleTix_Manager.Instance.mHeroControl.UsedBonusInThisRow.Count - 1];
      JalleTix_Manager.Instance.mHeroControl.RealSelectedUsedBonusItemCounter = 0;
      JalleTix_Manager.Instance.mHeroControl.UsedBonusInThisRow.Clear();
    }
    int RandomValue = 1;
    int iLimit = 0;
    // Tries at most 11 draws, with iLimit running from 0 to 10; if none passes, the last draw is
    // kept even if it was already used.
    do
    {
      // The int overload of Random.Range excludes its upper bound, so Count itself is never drawn.
      RandomValue = UnityEngine.Random.Range((int)HeroControl.BonusItems.LongJump, (int)HeroControl.BonusItems.Count);
      if (!JalleTix_Manager.Instance.mHeroControl.UsedBonusInThisRow.Contains(RandomValue))
      {
        if (RandomValue != (int)HeroControl.BonusItems.BulletTime && RandomValue != (int)HeroControl.BonusItems.Quicker && RandomValue != (int)HeroControl.BonusItems.LunarGravity)
        {//Choose all but BulletTime, Quicker and LunarGravity
          if (RandomValue != LastUsedBonus)
          {
            JalleTix_Manager.Instance.mHeroControl.UsedBonusInThisRow.Add(RandomValue);
            break;
          }
        }
      }
      iLimit++;
    } while (iLimit <= 10);

    // A barred value can only remain here when every draw failed, and it becomes Invulnerability.
    if (RandomValue == (int)HeroControl.BonusItems.BulletTime || RandomValue == (int)HeroControl.BonusItems.Quicker || RandomValue == (int)HeroControl.BonusItems.LunarGravity)
    {
      RandomValue = (int)HeroControl.BonusItems.Invulnerability;
    }

    mTypeBonus = (HeroControl.BonusItems)RandomValue;
    JalleTix_Manager.Instance.mHeroControl.RealSelectedUsedBonusItemCounter++;
    SetBonusIcon((HeroControl.BonusItems)RandomValue);
  }
}
