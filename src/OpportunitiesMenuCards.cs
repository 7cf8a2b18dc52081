using UnityEngine;

public partial class OpportunitiesMenu : MonoBehaviour {
	
	/// <summary>
	/// The menu's cards, each with an OpportunityCard and a JMessageOnClick; card i shows
	/// GameState.pOpportunities[i].
	/// </summary>
	public GameObject[] pOpportunityCards = new GameObject[8];
	
	public virtual void SetMenu () {
		
		// Brings back the menu and the cards hidden by the last opening.
		RenlaTia.ActivateAll(gameObject);
		
		OpportunityCard tempOpportunityCard = null;
		
		for(int i = 0; i < pOpportunityCards.Length; i++){
			
			// A click on card i calls GameState.ShowOpportunity(i), which opens that opportunity
			// to buy.
			((JMessageOnClick)pOpportunityCards[i].GetComponent(typeof(JMessageOnClick))).targetObject = pCompGameState.gameObject;
			((JMessageOnClick)pOpportunityCards[i].GetComponent(typeof(JMessageOnClick))).functionName = "ShowOpportunity";
			((JMessageOnClick)pOpportunityCards[i].GetComponent(typeof(JMessageOnClick))).param = i;
			
			tempOpportunityCard = (OpportunityCard)pOpportunityCards[i].GetComponent(typeof(OpportunityCard));
			
			// Cards beyond the number of opportunities held are hidden.
			if(i < pCompGameState.pOpportunities.length){
				tempOpportunityCard.SetCard((string)pCompGameState.pOpportunities[i]);
			}
			else tempOpportunityCard.gameObject.SetActive(false);
		}
		
	}
}
