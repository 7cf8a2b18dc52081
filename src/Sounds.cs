/*
 * Maps game events to named audio entries. Each static method passes one fixed name to
 * AudioController.Play, or to AudioController.Stop for the Stop methods, so callers need no
 * instance. A Stop call only names the entry its Play counterpart started, so both strings must
 * stay identical. Several events share one entry, so renaming a shared name changes more than one
 * event's sound.
 */
using System;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class Sounds : UnityEngine.MonoBehaviour
{
  public Sounds() {}

  /// <summary>
  /// Close plays this same entry, so changing the name here alters only Click.
  /// </summary>
  public static void Click()
  {
    AudioController.Play("sfx_button_click");
  }

  public static void Slide()
  {
    AudioController.Play("sfx_menu_appear");
  }

  public static void TaskComplete()
  {
    AudioController.Play("sfx_task_complete");
  }

  public static void Dialogue()
  {
    AudioController.Play("sfx_dialogue_window");
  }

  public static void NewOpportunity()
  {
    AudioController.Play("sfx_new_opportunity");
  }

  public static void EmployeeCard()
  {
    AudioController.Play("sfx_employee_slide_summary");
  }

  public static void Cash()
  {
    AudioController.Play("sfx_spend_money");
  }

  public static void NewProduct()
  {
    AudioController.Play("sfx_new_product");
  }

  public static void BuyOpportunity()
  {
    AudioController.Play("sfx_buy_opportunities");
  }

  public static void Close()
  {
    AudioController.Play("sfx_button_click");
  }

  public static void Darts()
  {
    AudioController.Play("sfx_wanted_poster_end");
  }

  /// <summary>
  /// StopTyping halts this by the identical name; keep the two strings in step.
  /// </summary>
  public static void Typing()
  {
    AudioController.Play("sfx_wanted_poster_typing_loop");
  }

  public static void StopTyping()
  {
    AudioController.Stop("sfx_wanted_poster_typing_loop");
  }

  /// <summary>
  /// MoraleBoost plays this same entry, so the two events sound the same.
  /// </summary>
  public static void Motivate()
  {
    AudioController.Play("sfx_motivate_effect");
  }

  public static void Hire()
  {
    AudioController.Play("hire");
  }

  public static void MoraleBoost()
  {
    AudioController.Play("sfx_motivate_effect");
  }

  public static void Weekend()
  {
    AudioController.Play("WeekendSound");
  }

  /// <summary>
  /// StopMeter, StopAdvertiseBoost and StopMoneyChurn each stop the entry started by their matching
  /// Play method, by the same string.
  /// </summary>
  public static void Meter()
  {
    AudioController.Play("Meter");
  }

  public static void StopMeter()
  {
    AudioController.Stop("Meter");
  }

  public static void Ching()
  {
    AudioController.Play("Ching");
  }

  public static void AdvertiseBoost()
  {
    AudioController.Play("advertiseUp");
  }

  public static void StopAdvertiseBoost()
  {
    AudioController.Stop("advertiseUp");
  }

  public static void WantedStart()
  {
    AudioController.Play("wantedStart");
  }

  public static void WantedType()
  {
    AudioController.Play("wantedType");
  }

  public static void MoneyChurn()
  {
    AudioController.Play("moneyChurn");
  }

  public static void StopMoneyChurn()
  {
    AudioController.Stop("moneyChurn");
  }

  public static void PromotionX()
  {
    AudioController.Play("promotionX");
  }

  public static void Hire2()
  {
    AudioController.Play("hire2");
  }

  public static void Poof()
  {
    AudioController.Play("poof");
  }
}
