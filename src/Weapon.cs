/*
 * Plain data holder for one weapon's name, damage, accuracy, fire rate, range and cost; the
 * parameterless constructor sets the name "default" and every stat to zero.
 */
using UnityEngine;

public class Weapon {

    public string name;
    public int damage;
    public int accuracy;
    public int fireRate;
    public int range;
    public int cost;

    public Weapon() { 
        this.name = "default";
        this.damage = 0;
        this.accuracy = 0;
        this.fireRate = 0;
        this.range = 0;
        this.cost = 0;
    }

    public Weapon(string _name, int _damage, int _accuracy, int _fireRate, int _range, int _cost) { 
        this.name = _name;
        this.damage = _damage;
        this.accuracy = _accuracy;
        this.fireRate = _fireRate;
        this.range = _range;
        this.cost = _cost;
    }
}
