/*
 * Hides the gun on levels 1 and 2. On other levels it adds PointerDown and PointerUp entries to
 * this object's EventTrigger, which set and clear the down flag. Every frame, Update passes down
 * to the gun's WeaponSetupScript.FireButtonState, so holding the button keeps firing active until
 * it is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;

 
public class fire_control_script : MonoBehaviour {

	public GameObject fire_button;

	public EventTrigger event_obj;
	
	public GameObject player_car;
	public GameObject gun_object;
	public WeaponSetupScript weapon_obj;
	public bool down;

 	void Start()
	{
		player_car =GameObject.FindGameObjectWithTag("Player");
 		gun_object=GameObject.FindGameObjectWithTag("gun");  
 
		// On levels 1 and 2 no listeners are added, so down stays at its initial value.
		if(Constant.Selected_Level == 1 || Constant.Selected_Level == 2)
		{
			gun_object.SetActive(false);
		}else
		{
			
		 
		EventTrigger trigger = GetComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerDown;
		entry.callback.AddListener( ( data ) => {   OnPointerDownDelegate((PointerEventData)data); } );
			trigger.triggers.Add(entry);


			// This GetComponent returns the same EventTrigger as above, so both entries end up in
			// one trigger list.
			EventTrigger trigger1 = GetComponent<EventTrigger>();
			EventTrigger.Entry entry1 = new EventTrigger.Entry();
			entry1.eventID = EventTriggerType.PointerUp;
			entry1.callback.AddListener( ( data ) => {   OnPointerUpDelegate((PointerEventData)data); } );
			trigger1.triggers.Add(entry1);

 		}
		
	}

 
public void OnPointerDownDelegate(PointerEventData eventdata){
 		 down = true;

 

	}

	public void OnPointerUpDelegate(PointerEventData eventdata){
 		down = false;
 
	}
	
	void Update()
	{
		// Both branches make the same call; the state is sent every frame, whether or not it
		// changed.
		if(down)
		{
			gun_object.GetComponent<WeaponSetupScript>().FireButtonState(down);	
			}else{
			gun_object.GetComponent<WeaponSetupScript>().FireButtonState(down);		
		}
		
	}
}
