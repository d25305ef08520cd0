/*
 * Gives one crew member its per-frame behaviour, chosen by role, and lets it call back into
 * CannonScript. The wheeler keeps a three-point line between the wheel and its hands, and the
 * captain sets its Fire trigger while fire is set. The public methods move the cannon's stance
 * from fireOrder to launching, then to loading with a launch request, and back to ready.
 */
using UnityEngine;

public class Cannoneers_Local_Script : MonoBehaviour
{
    public enum Role
    {
        captain,
        wheeler,
        launcher,
        loader
    }
    public Role role;
    public GameObject cannon;
    public bool fire;
    public GameObject wheeler_Left_Hand, wheeler_Right_Hand, wheel_Line_Renderer_Pivot;
    public GameObject carrying_Cannon_Ball;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (role == Role.wheeler)
        {
            // The LineRenderer needs at least three positions; the point order is wheel pivot,
            // left hand, right hand.
            GetComponent<LineRenderer>().SetPosition(0, wheel_Line_Renderer_Pivot.transform.position);
            GetComponent<LineRenderer>().SetPosition(1, wheeler_Left_Hand.transform.position);
            GetComponent<LineRenderer>().SetPosition(2, wheeler_Right_Hand.transform.position);
        }

        if(role == Role.captain)
        {
            if(fire == true)
            {
                // The trigger is set again every frame while fire stays true.
                GetComponent<Animator>().SetTrigger("Fire");
            }
        }
    }


    public void FireOrder()
    {
        cannon.GetComponent<CannonScript>().stance = CannonScript.CannonStance.launching;
    }

    public void Launch()
    {
        cannon.GetComponent<CannonScript>().stance = CannonScript.CannonStance.loading;
        cannon.GetComponent<CannonScript>().launch = true;
    }

    public void GrabPlaceBall(string st)
    {
        // On leaving the grab state the carried ball appears and one ammo display ball is hidden,
        // searching from the last child so balls vanish from the end.
        if(GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Grab_Cannon_Ball") && st == "Exit")
        {
            carrying_Cannon_Ball.SetActive(true);
            for(int i = cannon.GetComponent<CannonScript>().ammo.transform.childCount - 1; i >= 0; i--)
            {
                if (cannon.GetComponent<CannonScript>().ammo.transform.GetChild(i).gameObject.activeInHierarchy == true)
                {
                    cannon.GetComponent<CannonScript>().ammo.transform.GetChild(i).gameObject.SetActive(false);
                    break;
                }
            }
        }
        if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Place_Cannon_Ball") && st == "Exit")
        {
            carrying_Cannon_Ball.SetActive(false);
        }
        // ready is set on any call made while in Place_Cannon_Ball2, Enter or not; Enter also sets
        // Stance 4.
        if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Place_Cannon_Ball2"))
        {
            if (st == "Enter")
            {
                GetComponent<Animator>().SetInteger("Stance", 4);
            }
            cannon.GetComponent<CannonScript>().stance = CannonScript.CannonStance.ready;

        }
    }
}
