/*
 * Holds one insurance period of a fixed number of days and reports it to the GameSparks backend
 * whenever it is activated. ActivateInsurace either renews an existing policy or starts a new one
 * from now. It then sends the days, both dates and availability as a durable log event.
 */
using System;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
public class InsuranceDetails {

    private int days;
    private DateTime  startDate;
    private DateTime endDate;
    private bool isAvailable;
    public InsuranceDetails(int days ,DateTime startDate, DateTime endDate,bool isAvailable)
    {
        this.days = days;
        this.startDate = startDate;
        this.endDate = endDate;
        this.isAvailable = isAvailable;
    }
    public int DAYS
    {
        get
        {
            return this.days;
        }

    }
    public DateTime EndDate
    {
        get
        {
            return this.endDate;
        }
    }
    public bool IsExpired
    {
        get
        {
            
            // Today's date at midnight is compared to endDate, so an end of yesterday at 15:00
            // counts as expired but an end of today at 10:00 does not.
            if (DateTime.Now.Date.CompareTo(this.endDate)==1)
                    {
                return true;
                    }
                return false;
           
            }
    }
    public bool IsAvailable
    {
        get
        {
            return this.isAvailable;
        }
    }
    /// <summary>
    /// An expired policy restarts from now, while a live one is extended; for example, 30 days with
    /// 10 left ends 40 days from now.
    /// </summary>
    public bool RenewCar()
    {
        if (this.IsExpired)
        {
            this.startDate = System.DateTime.Now;
            this.endDate = System.DateTime.Now.AddDays(this.days);
            return true;
        }
        this.endDate = this.endDate.AddDays(this.days);
        return true;
    }
    public bool ActivateInsurace()
    {
        if (this.isAvailable)
        {
            this.RenewCar();
        }
        else
        {
            this.isAvailable = true;
            this.startDate = DateTime.Now;
            this.endDate = DateTime.Now.AddDays(this.days);
        }
        UpdateServer();
        return true;
    }
    private void UpdateServer()
    {
        // Availability is sent as 1 or 0 and the dates as long date strings; the response is
        // ignored.
        new LogEventRequest().SetDurable(true).SetEventKey("USER_INSURANCE_DETAILS_SET").SetEventAttribute("DAYS", days).SetEventAttribute("START_DATE", startDate.ToLongDateString()).SetEventAttribute("END_DATE", endDate.ToLongDateString()).SetEventAttribute("AVAILABLE", this.isAvailable == true ? 1 : 0).Send((response) =>
        {
        });
    }
    public string ToString()
    {
        return string.Empty;
    }

}
