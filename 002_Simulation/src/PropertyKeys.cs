/*
 * Holds a fixed set of IdPair keys as public readonly fields, each built from a signed int and a
 * small second argument. EnumerateKeys finds them by reflection over public instance fields.
 * GetSortedKeys builds, once and under a lock, an array of them ordered by each key's GetValue
 * result, then returns that same array to every later caller. The private initialized flag and
 * sortedKeys cache sit among the key fields but are skipped by the reflection filter because they
 * are not public. The initialized flag is only stored and returned here.
 */
using System.Collections.Generic;
using System.Reflection;

internal sealed class PropertyKeys {
    /// <summary>
    /// Field initializers run in declaration order when an instance is built, so every key is set
    /// before any method can run; since the fields are readonly, the cached sorted array cannot go
    /// stale.
    /// </summary>
    public readonly IdPair KeyNeg127495806 = new IdPair(-127495806, 11);
    /// <summary>
    /// The field name repeats the first constructor argument, with Neg standing for a minus sign;
    /// no method reads names, so only the argument affects what the methods return.
    /// </summary>
    public readonly IdPair Key72649090 = new IdPair(72649090, 11);
    public readonly IdPair Key919856716 = new IdPair(919856716, 11);
    public readonly IdPair Key366689770 = new IdPair(366689770, 11);
    public readonly IdPair Key1230943749 = new IdPair(1230943749, 11);
    public readonly IdPair Key1366956725 = new IdPair(1366956725, 11);
    public readonly IdPair KeyNeg1246656395 = new IdPair(-1246656395, 11);
    public readonly IdPair Key337390185 = new IdPair(337390185, 11);
    public readonly IdPair KeyNeg437946635 = new IdPair(-437946635, 11);
    public readonly IdPair Key2119177253 = new IdPair(2119177253, 11);
    public readonly IdPair KeyNeg365584551 = new IdPair(-365584551, 11);
    public readonly IdPair Key1519828047 = new IdPair(1519828047, 11);
    /// <summary>
    /// Private, so EnumerateKeys never yields it; as a public field, the IdPair cast there would
    /// throw InvalidCastException on its boxed bool. It stays false until SetInitialized is called.
    /// </summary>
    bool initialized;
    public readonly IdPair Key478846688 = new IdPair(478846688, 6);
    public readonly IdPair KeyNeg152068088 = new IdPair(-152068088, 10);
    public readonly IdPair Key1674610333 = new IdPair(1674610333, 6);
    public readonly IdPair KeyNeg1894608890 = new IdPair(-1894608890, 11);
    public readonly IdPair Key2001554010 = new IdPair(2001554010, 2);
    public readonly IdPair Key1541305534 = new IdPair(1541305534, 11);
    public readonly IdPair Key819625841 = new IdPair(819625841, 11);
    public readonly IdPair KeyNeg1641459170 = new IdPair(-1641459170, 6);
    public readonly IdPair Key1894542600 = new IdPair(1894542600, 10);
    public readonly IdPair Key1043696843 = new IdPair(1043696843, 11);
    public readonly IdPair Key1610362822 = new IdPair(1610362822, 11);
    public readonly IdPair KeyNeg245635001 = new IdPair(-245635001, 11);
    public readonly IdPair KeyNeg1930454765 = new IdPair(-1930454765, 10);
    public readonly IdPair KeyNeg699351977 = new IdPair(-699351977, 10);
    public readonly IdPair Key531082722 = new IdPair(531082722, 11);
    public readonly IdPair KeyNeg1271831219 = new IdPair(-1271831219, 11);
    public readonly IdPair Key194952234 = new IdPair(194952234, 11);
    public readonly IdPair KeyNeg179122504 = new IdPair(-179122504, 11);
    public readonly IdPair KeyNeg141142049 = new IdPair(-141142049, 2);
    public readonly IdPair KeyNeg2135371087 = new IdPair(-2135371087, 11);
    public readonly IdPair Key742552787 = new IdPair(742552787, 6);
    public readonly IdPair Key411872659 = new IdPair(411872659, 11);
    public readonly IdPair Key1475540127 = new IdPair(1475540127, 11);
    public readonly IdPair Key1831601408 = new IdPair(1831601408, 11);
    public readonly IdPair KeyNeg1573269331 = new IdPair(-1573269331, 11);
    public readonly IdPair KeyNeg1053781547 = new IdPair(-1053781547, 11);
    /// <summary>
    /// Lazily filled cache for GetSortedKeys, null until the first call; private, so the reflection
    /// filter skips it, and as a public field its IdPair[] value would also fail the IdPair cast.
    /// </summary>
    IdPair[] sortedKeys;
    /// <summary>
    /// Keys continue after the private sortedKeys field; the reflection filter gathers public key
    /// fields wherever they appear among the declarations.
    /// </summary>
    public readonly IdPair Key2088141119 = new IdPair(2088141119, 11);
    public readonly IdPair KeyNeg330856430 = new IdPair(-330856430, 11);
    public readonly IdPair Key131418217 = new IdPair(131418217, 4);
    public readonly IdPair KeyNeg1740515710 = new IdPair(-1740515710, 10);
    public readonly IdPair Key1899735288 = new IdPair(1899735288, 4);
    public readonly IdPair KeyNeg126459472 = new IdPair(-126459472, 11);
    public readonly IdPair Key1092726693 = new IdPair(1092726693, 11);
    public readonly IdPair KeyNeg814164349 = new IdPair(-814164349, 11);
    public readonly IdPair Key1271440649 = new IdPair(1271440649, 11);
    public readonly IdPair KeyNeg696467367 = new IdPair(-696467367, 11);
    public readonly IdPair KeyNeg84699568 = new IdPair(-84699568, 11);
    public readonly IdPair KeyNeg479034320 = new IdPair(-479034320, 11);
    public readonly IdPair KeyNeg445480266 = new IdPair(-445480266, 11);
    public readonly IdPair KeyNeg1168899377 = new IdPair(-1168899377, 10);
    public readonly IdPair KeyNeg407410997 = new IdPair(-407410997, 11);
    public readonly IdPair KeyNeg1506983833 = new IdPair(-1506983833, 11);
    public readonly IdPair KeyNeg1380749647 = new IdPair(-1380749647, 2);
    public readonly IdPair Key370315469 = new IdPair(370315469, 11);
    public readonly IdPair Key374139766 = new IdPair(374139766, 6);
    public readonly IdPair Key1729684243 = new IdPair(1729684243, 11);
    public readonly IdPair Key1286304641 = new IdPair(1286304641, 10);
    public readonly IdPair KeyNeg1996671965 = new IdPair(-1996671965, 11);
    public readonly IdPair Key1129585003 = new IdPair(1129585003, 11);
    public readonly IdPair KeyNeg1548899089 = new IdPair(-1548899089, 7);
    public readonly IdPair Key1295405146 = new IdPair(1295405146, 11);
    public readonly IdPair KeyNeg1388565106 = new IdPair(-1388565106, 11);
    public readonly IdPair KeyNeg510997522 = new IdPair(-510997522, 11);
    public readonly IdPair KeyNeg1965375388 = new IdPair(-1965375388, 6);
    public readonly IdPair KeyNeg1563561048 = new IdPair(-1563561048, 2);
    public readonly IdPair KeyNeg2074007554 = new IdPair(-2074007554, 11);
    public readonly IdPair Key1542084627 = new IdPair(1542084627, 11);
    public readonly IdPair KeyNeg1101738970 = new IdPair(-1101738970, 11);
    public readonly IdPair Key738416124 = new IdPair(738416124, 11);
    public readonly IdPair Key177463190 = new IdPair(177463190, 11);
    public readonly IdPair KeyNeg1470791885 = new IdPair(-1470791885, 11);
    public readonly IdPair KeyNeg276758542 = new IdPair(-276758542, 11);
    public readonly IdPair KeyNeg1196725500 = new IdPair(-1196725500, 11);
    public readonly IdPair KeyNeg1560601484 = new IdPair(-1560601484, 11);
    public readonly IdPair KeyNeg1489649090 = new IdPair(-1489649090, 11);
    public readonly IdPair KeyNeg1236014990 = new IdPair(-1236014990, 11);
    public readonly IdPair KeyNeg1766954005 = new IdPair(-1766954005, 11);
    public readonly IdPair Key136747859 = new IdPair(136747859, 4);
    public readonly IdPair KeyNeg2014635630 = new IdPair(-2014635630, 11);
    public readonly IdPair Key1357815622 = new IdPair(1357815622, 6);
    public readonly IdPair KeyNeg939833355 = new IdPair(-939833355, 11);
    public readonly IdPair Key2030272661 = new IdPair(2030272661, 11);
    public readonly IdPair KeyNeg466107676 = new IdPair(-466107676, 11);
    public readonly IdPair Key184291083 = new IdPair(184291083, 11);
    public readonly IdPair KeyNeg1116121303 = new IdPair(-1116121303, 2);
    public readonly IdPair Key875373535 = new IdPair(875373535, 11);
    public readonly IdPair Key235198171 = new IdPair(235198171, 11);
    public readonly IdPair Key1201018949 = new IdPair(1201018949, 11);
    public readonly IdPair KeyNeg1478455967 = new IdPair(-1478455967, 7);
    public readonly IdPair Key1595769911 = new IdPair(1595769911, 6);
    public readonly IdPair KeyNeg1627023373 = new IdPair(-1627023373, 6);
    public readonly IdPair Key1282955989 = new IdPair(1282955989, 12);
    public readonly IdPair Key1169462932 = new IdPair(1169462932, 11);
    public readonly IdPair Key1827057265 = new IdPair(1827057265, 11);
    public readonly IdPair Key430397699 = new IdPair(430397699, 11);
    public readonly IdPair Key1852043069 = new IdPair(1852043069, 11);
    public readonly IdPair KeyNeg18360681 = new IdPair(-18360681, 6);
    public readonly IdPair KeyNeg1381801426 = new IdPair(-1381801426, 11);
    public readonly IdPair Key1576487796 = new IdPair(1576487796, 11);
    public readonly IdPair KeyNeg1867739740 = new IdPair(-1867739740, 11);
    public readonly IdPair KeyNeg342596172 = new IdPair(-342596172, 11);
    public readonly IdPair KeyNeg5469719 = new IdPair(-5469719, 11);
    public readonly IdPair KeyNeg1076269607 = new IdPair(-1076269607, 11);
    public readonly IdPair Key1723384494 = new IdPair(1723384494, 11);
    /// <summary>
    /// Moving or renaming a key field does not change the sorted result, since the sort reads
    /// values, not names or positions; changing the first argument can move it, depending on what
    /// GetValue returns.
    /// </summary>
    public readonly IdPair Key275158592 = new IdPair(275158592, 6);
    public readonly IdPair KeyNeg1767284110 = new IdPair(-1767284110, 11);
    public readonly IdPair Key697795345 = new IdPair(697795345, 6);
    public readonly IdPair KeyNeg1914270262 = new IdPair(-1914270262, 11);
    public readonly IdPair KeyNeg383066735 = new IdPair(-383066735, 11);
    public readonly IdPair Key31539978 = new IdPair(31539978, 11);
    public readonly IdPair KeyNeg1311679874 = new IdPair(-1311679874, 6);
    public readonly IdPair KeyNeg1383835327 = new IdPair(-1383835327, 11);
    public readonly IdPair KeyNeg1503758842 = new IdPair(-1503758842, 11);
    public readonly IdPair Key193932125 = new IdPair(193932125, 11);
    public readonly IdPair Key479642831 = new IdPair(479642831, 11);
    public readonly IdPair Key1602226788 = new IdPair(1602226788, 11);
    public readonly IdPair Key1605160851 = new IdPair(1605160851, 11);
    public readonly IdPair KeyNeg1020686180 = new IdPair(-1020686180, 5);
    public readonly IdPair Key395770481 = new IdPair(395770481, 11);
    public readonly IdPair KeyNeg17649598 = new IdPair(-17649598, 11);
    public readonly IdPair Key396314642 = new IdPair(396314642, 2);
    public readonly IdPair Key414743370 = new IdPair(414743370, 11);
    public readonly IdPair Key919295715 = new IdPair(919295715, 11);
    public readonly IdPair Key898002262 = new IdPair(898002262, 11);
    public readonly IdPair Key203438611 = new IdPair(203438611, 11);
    public readonly IdPair Key1773825811 = new IdPair(1773825811, 11);
    public readonly IdPair Key54192883 = new IdPair(54192883, 6);
    public readonly IdPair KeyNeg1390182468 = new IdPair(-1390182468, 11);
    public readonly IdPair KeyNeg1356346658 = new IdPair(-1356346658, 6);
    public readonly IdPair Key558507875 = new IdPair(558507875, 6);
    public readonly IdPair KeyNeg1165106280 = new IdPair(-1165106280, 11);
    public readonly IdPair Key1737820368 = new IdPair(1737820368, 11);
    public readonly IdPair KeyNeg850319778 = new IdPair(-850319778, 11);
    public readonly IdPair KeyNeg2010037841 = new IdPair(-2010037841, 11);
    public readonly IdPair Key522010679 = new IdPair(522010679, 11);
    public readonly IdPair KeyNeg623164288 = new IdPair(-623164288, 6);
    public readonly IdPair KeyNeg1537658005 = new IdPair(-1537658005, 11);
    public readonly IdPair KeyNeg290265671 = new IdPair(-290265671, 6);
    public readonly IdPair KeyNeg652318185 = new IdPair(-652318185, 11);
    public readonly IdPair KeyNeg767667391 = new IdPair(-767667391, 4);
    public readonly IdPair KeyNeg2097449773 = new IdPair(-2097449773, 6);
    public readonly IdPair Key4753938 = new IdPair(4753938, 6);
    public readonly IdPair Key1986601715 = new IdPair(1986601715, 11);
    public readonly IdPair KeyNeg1967376776 = new IdPair(-1967376776, 11);
    public readonly IdPair Key1288754395 = new IdPair(1288754395, 11);
    public readonly IdPair Key1530172784 = new IdPair(1530172784, 11);
    public readonly IdPair Key998547872 = new IdPair(998547872, 11);
    public readonly IdPair Key587512371 = new IdPair(587512371, 11);
    public readonly IdPair KeyNeg851688601 = new IdPair(-851688601, 3);
    public readonly IdPair KeyNeg1686575181 = new IdPair(-1686575181, 11);
    public readonly IdPair KeyNeg544155938 = new IdPair(-544155938, 11);
    public readonly IdPair KeyNeg1857450608 = new IdPair(-1857450608, 6);
    public readonly IdPair KeyNeg330665181 = new IdPair(-330665181, 11);
    public readonly IdPair Key1833790212 = new IdPair(1833790212, 11);
    public readonly IdPair KeyNeg1291578740 = new IdPair(-1291578740, 11);
    public readonly IdPair KeyNeg1324358222 = new IdPair(-1324358222, 11);
    public readonly IdPair KeyNeg1854933611 = new IdPair(-1854933611, 11);
    public readonly IdPair Key913635252 = new IdPair(913635252, 4);
    public readonly IdPair Key1476665852 = new IdPair(1476665852, 6);
    public readonly IdPair Key260402552 = new IdPair(260402552, 11);
    public readonly IdPair KeyNeg961369042 = new IdPair(-961369042, 11);
    public readonly IdPair Key1434847194 = new IdPair(1434847194, 11);
    public readonly IdPair Key511359784 = new IdPair(511359784, 6);
    public readonly IdPair Key1807504382 = new IdPair(1807504382, 11);
    public readonly IdPair Key1877827001 = new IdPair(1877827001, 6);
    public readonly IdPair Key629867138 = new IdPair(629867138, 10);
    public readonly IdPair Key560016268 = new IdPair(560016268, 11);
    public readonly IdPair Key1248339451 = new IdPair(1248339451, 11);
    public readonly IdPair KeyNeg1703094360 = new IdPair(-1703094360, 10);
    public readonly IdPair KeyNeg213480881 = new IdPair(-213480881, 11);
    public readonly IdPair KeyNeg1271283047 = new IdPair(-1271283047, 11);
    public readonly IdPair KeyNeg490611649 = new IdPair(-490611649, 11);
    public readonly IdPair Key947004668 = new IdPair(947004668, 9);
    public readonly IdPair Key2103278110 = new IdPair(2103278110, 6);
    public readonly IdPair KeyNeg1996132396 = new IdPair(-1996132396, 11);
    public readonly IdPair Key1638163619 = new IdPair(1638163619, 6);
    public readonly IdPair KeyNeg537292954 = new IdPair(-537292954, 10);
    public readonly IdPair KeyNeg1429208045 = new IdPair(-1429208045, 11);
    public readonly IdPair KeyNeg1427333119 = new IdPair(-1427333119, 10);
    public readonly IdPair KeyNeg1276030349 = new IdPair(-1276030349, 11);
    public readonly IdPair Key40230999 = new IdPair(40230999, 11);
    public readonly IdPair KeyNeg889170893 = new IdPair(-889170893, 6);
    public readonly IdPair KeyNeg1163880997 = new IdPair(-1163880997, 6);
    public readonly IdPair KeyNeg1136927096 = new IdPair(-1136927096, 1);
    public readonly IdPair Key604134059 = new IdPair(604134059, 11);
    public readonly IdPair Key1882699087 = new IdPair(1882699087, 10);
    public readonly IdPair KeyNeg2003749018 = new IdPair(-2003749018, 11);
    public readonly IdPair KeyNeg1478846777 = new IdPair(-1478846777, 10);
    public readonly IdPair KeyNeg2051904001 = new IdPair(-2051904001, 11);
    public readonly IdPair KeyNeg777892813 = new IdPair(-777892813, 11);
    public readonly IdPair Key1968738786 = new IdPair(1968738786, 11);
    public readonly IdPair KeyNeg149949951 = new IdPair(-149949951, 4);
    public readonly IdPair KeyNeg1439873052 = new IdPair(-1439873052, 6);
    public readonly IdPair KeyNeg1839399643 = new IdPair(-1839399643, 11);
    public readonly IdPair KeyNeg1203814464 = new IdPair(-1203814464, 11);
    public readonly IdPair Key1427703960 = new IdPair(1427703960, 11);
    public readonly IdPair KeyNeg2061238043 = new IdPair(-2061238043, 11);
    public readonly IdPair Key1793412213 = new IdPair(1793412213, 11);
    public readonly IdPair Key604981271 = new IdPair(604981271, 11);
    public readonly IdPair KeyNeg400685758 = new IdPair(-400685758, 11);
    public readonly IdPair Key490019525 = new IdPair(490019525, 11);
    public readonly IdPair KeyNeg715868270 = new IdPair(-715868270, 1);
    public readonly IdPair Key1709290187 = new IdPair(1709290187, 11);
    public readonly IdPair KeyNeg680619166 = new IdPair(-680619166, 10);
    public readonly IdPair KeyNeg993254210 = new IdPair(-993254210, 11);
    public readonly IdPair Key1322963707 = new IdPair(1322963707, 11);
    public readonly IdPair KeyNeg504539695 = new IdPair(-504539695, 6);
    public readonly IdPair KeyNeg464577394 = new IdPair(-464577394, 11);
    public readonly IdPair Key1951590825 = new IdPair(1951590825, 6);
    public readonly IdPair Key766477816 = new IdPair(766477816, 6);
    /// <summary>
    /// Adding a key needs only a new public readonly IdPair field, because EnumerateKeys discovers
    /// fields by reflection and no separate list has to be updated.
    /// </summary>
    public readonly IdPair KeyNeg729340713 = new IdPair(-729340713, 11);

    /// <summary>
    /// A deferred iterator, so reflection runs again on every enumeration and only once the caller
    /// starts iterating. The flags select public instance fields declared on PropertyKeys itself,
    /// which are exactly the key fields; GetSortedKeys re-sorts, so the order GetFields returns
    /// does not matter.
    /// </summary>
    public IEnumerable<IdPair> EnumerateKeys() {
        FieldInfo[] fields = typeof(PropertyKeys).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
        foreach (FieldInfo field in fields) {
            // GetValue(this) reads the field from this instance; the cast assumes every public
            // instance field is an IdPair.
            yield return (IdPair)field.GetValue(this);
        }
    }

    /// <summary>
    /// Returns only the stored flag; nothing here sets it, so it is false until a caller passes
    /// true to SetInitialized.
    /// </summary>
    public bool IsInitialized() {
        return initialized;
    }

    /// <summary>
    /// A plain write with no lock, unlike the cache build in GetSortedKeys.
    /// </summary>
    public void SetInitialized(bool value) {
        initialized = value;
    }

    /// <summary>
    /// Double-checked locking: the outer null test skips the lock once the cache is filled, and the
    /// inner test stops a thread that waited on the lock from building the array a second time.
    /// </summary>
    public IdPair[] GetSortedKeys() {
        if (sortedKeys == null) {
            // Locks this instance, so other code that locks the same PropertyKeys object contends
            // with the first build.
            lock (this) {
                if (sortedKeys == null) {
                    // 256 is only the starting capacity; the list grows if there are more keys.
                    List<IdPair> keys = new List<IdPair>(256);
                    foreach (IdPair key in EnumerateKeys()) {
                        keys.Add(key);
                    }
                    // Ascending by each key's GetValue result through its CompareTo; List.Sort is
                    // not stable, so keys whose values compare equal may appear in either order.
                    keys.Sort((left, right) => left.GetValue().CompareTo(right.GetValue()));
                    // Assigned only after sorting and copying finish. Every later call returns
                    // this same array instance, so a caller that writes into it changes what all
                    // other callers see.
                    sortedKeys = keys.ToArray();
                }
            }
        }
        // Never null here: the cache either existed already or was built by this call.
        return sortedKeys;
    }
}
