/*
 * Tracks one player's credit card (limit, available balance and active flag) and mirrors each
 * change to GameSparks through the USER_CCARD_DETAILS_SET event, told apart by REQUEST_ID. Swipe
 * and bill payment change the balance first and undo it if the server reports an error.
 * Activation, cancellation and limit raises change local state only after a successful reply.
 * Every method returns before the server answers.
 */
using GameSparks.Api.Requests;
using UnityEngine;

public class CardDetails 
{
    private int limit;
    private int increase_limit_by;
    private int card_available_balance;
    private bool isAvailable;

    public CardDetails(int limit, int increase_limit_by, int available_balance,bool isAvailable)
    {

        this.limit = limit;
        this.increase_limit_by = increase_limit_by;
        this.card_available_balance = available_balance;
        this.isAvailable = isAvailable;
    }
    public int Limit {
        get { return limit; }

    }

    /// <summary>
    /// The limit after one raise: with limit 1000 and increase 500 this is 1500.
    /// </summary>
    public int Next_limit
    {
        get { return limit+increase_limit_by; }

    }
   

    public int Card_available_balance
    {
        get { return this.card_available_balance; }
    }

    public bool IsAvailable
    {
        get { return isAvailable; }

    }
   

    /// <summary>
    /// Acts only on an inactive card. True means the request was sent, not that it succeeded;
    /// isAvailable turns true later in the callback. AVAILABLE is sent as 1 because isAvailable is
    /// false on this path.
    /// </summary>
    public bool ActivateCreditCard(){
        if (!isAvailable)
        {
            new LogEventRequest().SetDurable(true).SetEventKey("USER_CCARD_DETAILS_SET")
               .SetEventAttribute("VALUE", card_available_balance).SetEventAttribute("REQUEST_ID", 3)
               .SetEventAttribute("AVAILABLE", isAvailable? 0:1).Send((responses) =>
               {

                   if (!responses.HasErrors)
                   {
                       isAvailable = true;
                   }
                   else
                   {
                   }
               });
            return true;
        }
        return false;
    
    }

    /// <summary>
    /// Sends the raised limit but updates limit only on success, so after a failure a repeat call
    /// asks for the same value.
    /// </summary>
    public void UpdateLimit()
    {

        new LogEventRequest().SetDurable(true).SetEventKey("USER_CCARD_DETAILS_SET")
           .SetEventAttribute("VALUE", this.Next_limit).SetEventAttribute("REQUEST_ID", 0)
           .SetEventAttribute("AVAILABLE", isAvailable ? 1:0).Send((responses) =>
           {

               if (!responses.HasErrors)
               {
                   limit = limit + increase_limit_by;
               }
               else
               {
               }
           });

    }
    /// <summary>
    /// Rejects negative amounts and amounts above the balance; a balance of 300 allows 300 but not
    /// 301. Otherwise it deducts before the reply and adds amt back on error.
    /// </summary>
    public bool SwipeCard(int amt)
    { 
        if(amt<0)
        {
            return false;
        }

        if (amt > card_available_balance)
        {
            return false;
        }
        this.card_available_balance -= amt;

        new LogEventRequest().SetDurable(true).SetEventKey("USER_CCARD_DETAILS_SET")
          .SetEventAttribute("VALUE", card_available_balance).SetEventAttribute("REQUEST_ID", 2)
          .SetEventAttribute("AVAILABLE", isAvailable ? 1 : 0).Send((responses) =>
          {

              if (!responses.HasErrors)
              {
              }
              else
              {
                  this.card_available_balance += amt;
              }
          });
        return true;
    }

    public bool PayCarBill(int amt)
    {
        if (amt < 0)
        {
            return false;
        }

        // Accepts a payment only if the balance stays within the limit: with limit 5000 and
        // balance 3000, it accepts 2000 (total 5000) but rejects 2500.
        if (limit<amt+card_available_balance)
        {
            return false;
        }
        this.card_available_balance += amt;

        new LogEventRequest().SetDurable(true).SetEventKey("USER_CCARD_DETAILS_SET")
         .SetEventAttribute("VALUE", card_available_balance).SetEventAttribute("REQUEST_ID", 2)
         .SetEventAttribute("AVAILABLE", isAvailable ? 1 : 0).Send((responses) =>
         {

             if (!responses.HasErrors)
             {
             }
             else
             {
                 this.card_available_balance -= amt;
             }
         });
        return true;
    }

    /// <summary>
    /// Sends a zero value but leaves card_available_balance unchanged locally; only isAvailable is
    /// cleared on success.
    /// </summary>
    public void CancelCreditCard()
    {


        new LogEventRequest().SetDurable(true).SetEventKey("USER_CCARD_DETAILS_SET")
         .SetEventAttribute("VALUE", 0).SetEventAttribute("REQUEST_ID", 3)
         .SetEventAttribute("AVAILABLE", 0).Send((responses) =>
         {

             if (!responses.HasErrors)
             {
                 isAvailable = false;
             }
             else
             {
             }
         });

    }

    public string ToString()
    {
        return "Limit :" + (Limit).ToString() + ", Next Limit :"+Card_available_balance.ToString()+",is available"+isAvailable;
    }
}
