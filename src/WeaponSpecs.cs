/*
 * Eight preset Weapon instances kept in static fields and built when the class is first used; the
 * first three cost 0 and the rest 150 to 350. These are shared references, so a change to one
 * field's stats is seen everywhere it is read.
 */
using UnityEngine;

public class WeaponSpecs {
    
    public static Weapon revolver = new Weapon("Colt M1892", 20, 60, 20, 40, 0);
    public static Weapon pistol = new Weapon("Beretta M9", 30, 50, 35, 60, 0);
    public static Weapon oldMachineGun = new Weapon("PPSh-41", 40, 40, 60, 65, 0);
    public static Weapon assaultRifle = new Weapon("Barrett REC7", 60, 65, 30, 90, 150);
    public static Weapon shotgun = new Weapon("Mossberg 590", 90, 15, 10, 40, 200);
    public static Weapon ak47 = new Weapon("AK-47", 75, 80, 80, 90, 250);
    public static Weapon skorpian = new Weapon("Skorpion VZ.61", 70, 75, 95, 85, 300);
    public static Weapon ump45 = new Weapon("UMP-45", 85, 70, 85, 95, 350);

}
