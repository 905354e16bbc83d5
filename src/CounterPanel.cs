using UnityEngine;

public class CounterPanel : MonoBehaviour
{
    //--------------------------------------------------------------------------
    // VARIABLES
    //--------------------------------------------------------------------------

    public UILabel orders;
    public UILabel misses;

    //--------------------------------------------------------------------------
    // REFRESH
    //--------------------------------------------------------------------------

    // commandes servies sur l'objectif du jour, et commandes ratées sur le maximum
    public void refresh()
    {
        orders.text = GameManager.orderSended + "/" + GameManager.orderGoal;
        misses.text = GameManager.orderMissed + "/" + GameManager.MAX_ORDER_MISS;
    }
}
