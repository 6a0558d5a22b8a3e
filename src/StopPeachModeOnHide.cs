/*
 * Once this object moves past x = 10, ends peach mode and destroys itself.
 */
using UnityEngine;

public class StopPeachModeOnHide : MonoBehaviour
{
    void Update()
    {
        if(this.transform.position.x > 10 && GameObject.Find("PeachMode")){
            GameObject.Find("PeachMode").GetComponent<PeachModePowerup>().StopThePeach();
            Destroy(this.gameObject);
        }
    }
}
