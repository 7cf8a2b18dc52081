using System;
using UnityEngine;

[Serializable()]
public class ProductMeter : MonoBehaviour {

	public GameObject     pMeter;
	public GameObject     pIcon;
	public GameObject     pMeterValue;
	private string        pHotString = "meter_prod_hot_tall";
	private string        pColdString = "meter_prod_cold_tall";
	public bool           pActive;

	// sets the meter to the correct color depending on the popularity
	public virtual void  SetMeter ( float popularity  ){
		// if the product is hot
		if(popularity >= 0.5f)
		{
			pMeter.GetComponent<UISprite>().spriteName = pHotString;
			pIcon.GetComponent<UISprite>().spriteName = "meter_fireicon";
		}
		// else it's considered cold
		else
		{
			pMeter.GetComponent<UISprite>().spriteName = pColdString;
			pIcon.GetComponent<UISprite>().spriteName = "meter_iceicon";
		}
		// change the slider value (the actual meter) to match
		GetComponent<UISlider>().sliderValue = popularity;
	}
		
	public virtual void  AnimateMeter ( float popularity  ){
			// The argument is an increase, not a target. For example, 0.3 added to 0.6 gives 0.9,
			// and 0.3 added to 0.8 is capped at 1.
			float endValue = popularity + this.GetComponent<UISlider>().sliderValue;
			if(endValue > 1) endValue = 1;
			// The boost sound loops until AnimationComplete stops it.
			Sounds.AdvertiseBoost();
			iTween.ValueTo(this.gameObject, iTween.Hash("from", this.GetComponent<UISlider>().sliderValue, "to", endValue, "speed", 0.3f,
					"easeType", "linear", "oncomplete", "AnimationComplete", "oncompletetarget", this.gameObject, 
					"onupdate", "SetMeter", "onupdatetarget", this.gameObject));
			// Set after the tween is created. A caller that reads it on the next frame sees it as
			// true.
			pActive = true;
		}

	public virtual void AnimationComplete (){
		Sounds.StopAdvertiseBoost();
		pActive = false;
	}

	public virtual void Main() {}
}
