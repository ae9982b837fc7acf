/*
 * Tracks one car's fuel tank upgrades: stored fuel, current and next capacity, upgrade price and
 * upgrade count. Each upgrade step is sized from the model's totals in CarEfficiencyInfo.
 */
using UnityEngine;

public class FuelTanks {

    private int fueltank_upgraded_counter;

    public FuelTanks(int fuel,int fueltank_limit,int fueltank_next_limit,int fueltank_price,int fueltank_upgraded_counter){
		this.fuel = fuel;
		this.fueltank_limit = fueltank_limit;
		this.fueltank_next_limit = fueltank_next_limit;
		this.fueltank_price = fueltank_price;
         this.fueltank_upgraded_counter = fueltank_upgraded_counter;
	}

	private int fuel;
	private int fueltank_limit;
	private int fueltank_next_limit;
	private int fueltank_price;
	private float rate_of_price_increment = 1.5f;

	public float Rate_of_price_increment {
		get {
			return rate_of_price_increment;
		}
	}

    public int Fueltank_upgraded_counter {
        get {
            return fueltank_upgraded_counter;
        }
    }

    /// <summary>
    /// Upgrading raises the capacity only and leaves the fuel as it was. For example, next 40 with
    /// max 100, initial 20 and 8 upgrades adds 10, so the capacity becomes 40 and the next 50,
    /// while a price of 200 becomes 300.
    /// </summary>
    public void MoveToNextStageOfUpgrade(CarEfficiencyInfo cei){
        fueltank_upgraded_counter++;
        Game.Logging ("Fuel upgrade : Current= " + fueltank_limit + " Next= " + fueltank_next_limit);
		fueltank_limit = fueltank_next_limit;
		fueltank_next_limit += (cei.Fueltank_max_limit - cei.Fueltank_initial_limit)/cei.Times_fueltank_can_upgrade;
		fueltank_price = (int)(fueltank_price * rate_of_price_increment);
	}

	public int Fuel {
		get {
			return fuel;
		}
	}

	public int FuelTank_limit {
		get {
			return fueltank_limit;
		}
	}

	public int FuelTank_next_limit {
		get {
			return fueltank_next_limit;
		}
	}

	public int FuelTank_price {
		get {
			return fueltank_price;
		}
	}
}
