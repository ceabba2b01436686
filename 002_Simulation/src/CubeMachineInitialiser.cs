/// <summary>
/// Sets up the movement parts of an assembled machine from its list of part transforms, one part
/// type at a time. Each part type has a Get method that collects the matching components. A first
/// pass over them records grid bounds, and a midpoint from those bounds (on z, or on x for tank
/// tracks) decides which parts count as front or back, left or right. A second pass reads each
/// part's world orientation through dot products with the world axes and writes facing directions,
/// input signs, step phases or side flags onto the part. The two fields are scratch slots that
/// every step overwrites with the current part's grid data.
/// </summary>
internal sealed class CubeMachineInitialiser {
    /// <summary>
    /// Scratch holder for the grid location component of the part being processed. Every step
    /// assigns it before reading it, so no step depends on a value left by another.
    /// </summary>
    private CubeGridLocation gridLocationComponent;
    /// <summary>
    /// Scratch copy of the current part's grid cell, overwritten per part in the same way as the
    /// field above.
    /// </summary>
    private Byte3 gridPosition = Byte3.zero;

    public CubeMachineInitialiser() {
    }

    /// <summary>
    /// Runs one configuration step per part type. Each step collects its own parts from the full
    /// transform list and refreshes the scratch fields before using them, so no step relies on
    /// results of an earlier one.
    /// </summary>
    public void Configure(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        ConfigureWheels(transforms);
        ConfigureTankTracks(transforms);
        ConfigureThrusters(transforms);
        ConfigureHoverBlades(transforms);
        ConfigureLegs(transforms);
        ConfigureAerofoils(transforms);
        ConfigureSkis(transforms);
        ConfigureRotorBlades(transforms);
    }

    /// <summary>
    /// Resets every wheel that has an input, then sets drive and steering directions from each
    /// wheel's orientation and its z position relative to the midpoint of the wheel bounds.
    /// </summary>
    private void ConfigureWheels(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        System.Collections.Generic.List<CubeWheel> allWheels = GetWheels(transforms);
        System.Collections.Generic.List<CubeWheel> wheels = new System.Collections.Generic.List<CubeWheel>();
        System.Collections.Generic.List<CubeWheel> steerableWheels = new System.Collections.Generic.List<CubeWheel>();
        // -Int3.one is the "no bounds yet" sentinel that UpdateBounds checks for on its first
        // call; all six pairs start empty.
        Int3 machineMin = -Int3.one;
        Int3 machineMax = -Int3.one;
        Int3 wheelMin = -Int3.one;
        Int3 wheelMax = -Int3.one;
        Int3 steerableMin = -Int3.one;
        Int3 steerableMax = -Int3.one;
        foreach (CubeWheel wheel in allWheels) {
            // Wheels without an input are left out of every later list, so the loops below never
            // call into a null cubeInput.
            if (wheel.cubeInput == null) {
                continue;
            }
            // Reset happens before any ToggleDirection call in this method, so the toggles below
            // apply to a freshly reset input.
            wheel.cubeInput.Reset();
            gridLocationComponent = wheel.GetComponent<CubeGridLocation>();
            gridPosition = gridLocationComponent.gridLocation;
            wheels.Add(wheel);
            UpdateBounds(ref wheelMin, ref wheelMax, gridPosition);
            if (wheel.steerable) {
                steerableWheels.Add(wheel);
                UpdateBounds(ref steerableMin, ref steerableMax, gridPosition);
            }
            UpdateBounds(ref machineMin, ref machineMax, gridPosition);
        }
        // Integer midpoint of the z range, e.g. min.z 2 and max.z 7 give (2 + 7) / 2 = 4. With no
        // wheels both stay -1 and the midpoint is -1, but then the loops below have nothing to
        // visit.
        int machineMidZ = (machineMin.z + machineMax.z) / 2;
        foreach (CubeWheel wheel in wheels) {
            // A dot product above 0.5 means the wheel's up axis lies within about 60 degrees of
            // world right or world forward; such wheels get ToggleDirection(true, false).
            if (UnityEngine.Vector3.Dot(wheel.T.up, UnityEngine.Vector3.right) > 0.5f || UnityEngine.Vector3.Dot(wheel.T.up, UnityEngine.Vector3.forward) > 0.5f) {
                wheel.cubeInput.ToggleDirection(true, false);
            }
        }
        foreach (CubeWheel wheel in steerableWheels) {
            gridLocationComponent = wheel.GetComponent<CubeGridLocation>();
            gridPosition = gridLocationComponent.gridLocation;
            if (gridPosition.z < wheelMin.z && wheels.Count > 0) {
                wheel.cubeInput.ToggleDirection(false, true);
            } else if (gridPosition.z <= wheelMax.z || wheels.Count == 0) {
                // A steerable wheel whose z is below the midpoint gets ToggleDirection(false,
                // true); with the midpoint of 4 above, a wheel at z 3 qualifies and one at z 4
                // does not.
                if (gridPosition.z < machineMidZ) {
                    wheel.cubeInput.ToggleDirection(false, true);
                }
            }
            // This orientation test is separate from the position test above, so a steerable wheel
            // can receive ToggleDirection(false, true) twice in one pass.
            if (UnityEngine.Vector3.Dot(wheel.T.forward, UnityEngine.Vector3.right) > 0.5f || UnityEngine.Vector3.Dot(wheel.T.forward, UnityEngine.Vector3.forward) > 0.5f) {
                wheel.cubeInput.ToggleDirection(false, true);
            }
        }
    }

    /// <summary>
    /// Gives every tank track a wheel scroll scale from its sideways orientation, then labels it
    /// Right, Left or Centre by its x position against the midpoint of all track positions.
    /// </summary>
    private void ConfigureTankTracks(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        UnityEngine.Vector3 right = UnityEngine.Vector3.right;
        System.Collections.Generic.List<Simulation.Hardware.Movement.TankTracks.TankTrackComponentImplementor> tracks = GetTankTracks(transforms);
        Int3 min = -Int3.one;
        Int3 max = -Int3.one;
        foreach (Simulation.Hardware.Movement.TankTracks.TankTrackComponentImplementor track in tracks) {
            gridLocationComponent = track.GetComponent<CubeGridLocation>();
            // The position used is the grid cell pushed along the track's up axis by
            // distanceToCentreLine, so bounds and sides use this offset point rather than the raw
            // cell.
            gridPosition = gridLocationComponent.gridLocation + new Int3(track.T.up * track.distanceToCentreLine);
            UpdateBounds(ref min, ref max, gridPosition);
            Simulation.TankTrackGraphicsComponentImplementor graphics = track.GetComponent<Simulation.TankTrackGraphicsComponentImplementor>();
            // Mathf.Sign gives 1 for a zero or positive dot and -1 for a negative one, so a track
            // whose up axis points along world right scrolls with scale 1 and a mirrored one with
            // -1.
            graphics.SetWheelScrollScale(UnityEngine.Mathf.Sign(UnityEngine.Vector3.Dot(track.T.up, right)));
        }
        // Integer midpoint of the recorded x bounds, e.g. bounds 3 and 7 give midX 5.
        int midX = (min.x + max.x) / 2;
        foreach (Simulation.Hardware.Movement.TankTracks.TankTrackComponentImplementor track in tracks) {
            gridLocationComponent = track.GetComponent<CubeGridLocation>();
            gridPosition = gridLocationComponent.gridLocation + new Int3(track.T.up * track.distanceToCentreLine);
            // A track counts as on the outer edge when its x equals either recorded bound.
            bool onOuterEdge = gridPosition.x == min.x || gridPosition.x == max.x;
            // With midX 5 and bounds 3 and 7, x 7 is Right (past the middle and on the edge), x 6
            // is Centre (neither on the edge nor more than one past the middle), and x 3 is Left.
            if (gridPosition.x > midX && onOuterEdge || gridPosition.x > midX + 1) {
                track.InitialiseMachineSide(MachineSide.Right);
            } else if (gridPosition.x < midX && onOuterEdge || gridPosition.x < midX - 1) {
                track.InitialiseMachineSide(MachineSide.Left);
            } else {
                track.InitialiseMachineSide(MachineSide.Centre);
            }
        }
    }

    /// <summary>
    /// Finds the z midpoint of all aerofoils, then sets each one's facing and input sign from its
    /// orientation and whether it lies in front of or behind that midpoint.
    /// </summary>
    private void ConfigureAerofoils(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        Int3 min = -Int3.one;
        Int3 max = -Int3.one;
        System.Collections.Generic.List<CubeAerofoil> aerofoils = GetAerofoils(transforms);
        foreach (CubeAerofoil aerofoil in aerofoils) {
            gridLocationComponent = aerofoil.GetComponent<CubeGridLocation>();
            UpdateBounds(ref min, ref max, gridLocationComponent.gridLocation);
        }
        // Same integer midpoint as in the other steps, e.g. z from 1 to 6 gives 3.
        int midZ = (min.z + max.z) / 2;
        foreach (CubeAerofoil aerofoil in aerofoils) {
            ConfigureAerofoil(aerofoil, midZ);
        }
    }

    /// <summary>
    /// Reads the aerofoil's up axis. Sideways aerofoils get yInputDir and vertical ones get
    /// xInputDir, each +1 at or ahead of midZ and -1 behind it. An aerofoil that is neither keeps
    /// its existing facing and input values.
    /// </summary>
    private void ConfigureAerofoil(CubeAerofoil aerofoil, int midZ) {
        gridLocationComponent = aerofoil.GetComponent<CubeGridLocation>();
        gridPosition = gridLocationComponent.gridLocation;
        // Both dots use the same unit-length up vector, so |rightDot| and |upDot| cannot both
        // exceed 0.9 (their squares would sum to more than 1). At most one of the two blocks below
        // assigns a facing.
        float rightDot = UnityEngine.Vector3.Dot(aerofoil.transform.up, UnityEngine.Vector3.right);
        float upDot = UnityEngine.Vector3.Dot(aerofoil.transform.up, UnityEngine.Vector3.up);
        bool facesSideways = false;
        if (rightDot > 0.9f) {
            aerofoil.facingDirection = CubeFace.Right;
            facesSideways = true;
        } else if (rightDot < -0.9f) {
            aerofoil.facingDirection = CubeFace.Left;
            facesSideways = true;
        }
        // With midZ 3, an aerofoil at z 3 gets +1 and one at z 2 gets -1, so front and rear
        // surfaces respond with opposite signs.
        if (facesSideways) {
            if (gridPosition.z >= midZ) {
                aerofoil.yInputDir = 1;
            } else {
                aerofoil.yInputDir = -1;
            }
        }
        bool facesVertically = false;
        if (upDot > 0.9f) {
            aerofoil.facingDirection = CubeFace.Up;
            facesVertically = true;
        } else if (upDot < -0.9f) {
            aerofoil.facingDirection = CubeFace.Down;
            facesVertically = true;
        }
        if (facesVertically) {
            if (gridPosition.z >= midZ) {
                aerofoil.xInputDir = 1;
            } else {
                aerofoil.xInputDir = -1;
            }
        }
    }

    /// <summary>
    /// Collects all thrusters, takes the z midpoint of their grid bounds and sets each thruster's
    /// facing from its orientation and position.
    /// </summary>
    private void ConfigureThrusters(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        Int3 min = -Int3.one;
        Int3 max = -Int3.one;
        System.Collections.Generic.List<Simulation.Hardware.Movement.Thruster.ThrusterComponentImplementor> thrusters = GetThrusters(transforms);
        foreach (Simulation.Hardware.Movement.Thruster.ThrusterComponentImplementor thruster in thrusters) {
            gridLocationComponent = thruster.GetComponent<CubeGridLocation>();
            UpdateBounds(ref min, ref max, gridLocationComponent.gridLocation);
        }
        // Integer z midpoint that ConfigureThruster uses to split front and rear thrusters.
        int midZ = (min.z + max.z) / 2;
        float midX = (min.x + max.x) * 0.5f;
        foreach (Simulation.Hardware.Movement.Thruster.ThrusterComponentImplementor thruster in thrusters) {
            ConfigureThruster(thruster, midZ, midX);
        }
    }

    /// <summary>
    /// Tests the thruster's forward axis against the world axes in order: front/back first, then
    /// up/down, then right/left. A thruster that passes none of the 0.9 tests gets no
    /// SetFacingDirection call.
    /// </summary>
    private void ConfigureThruster(Simulation.Hardware.Movement.Thruster.ThrusterComponentImplementor thruster, int midZ, float midX) {
        gridLocationComponent = thruster.GetComponent<CubeGridLocation>();
        gridPosition = gridLocationComponent.gridLocation;
        float forwardDot = UnityEngine.Vector3.Dot(thruster.transform.forward, UnityEngine.Vector3.forward);
        float rightDot = UnityEngine.Vector3.Dot(thruster.transform.forward, UnityEngine.Vector3.right);
        float upDot = UnityEngine.Vector3.Dot(thruster.transform.forward, UnityEngine.Vector3.up);
        // Front- and back-facing thrusters take the single-argument overload, with no front/rear
        // split.
        if (forwardDot > 0.9f) {
            thruster.SetFacingDirection(CubeFace.Front);
        } else if (forwardDot < -0.9f) {
            thruster.SetFacingDirection(CubeFace.Back);
        } else if (upDot > 0.9f) {
            // For a vertical thruster the third argument is mirrored for thrusters behind midZ: an
            // up thruster at z < midZ passes Down there. The first two arguments keep the real
            // facing.
            CubeFace facing = CubeFace.Up;
            CubeFace pitchFacing = gridPosition.z >= midZ ? CubeFace.Up : CubeFace.Down;
            thruster.SetFacingDirection(facing, facing, pitchFacing);
        } else if (upDot < -0.9f) {
            CubeFace facing = CubeFace.Down;
            CubeFace pitchFacing = gridPosition.z >= midZ ? CubeFace.Down : CubeFace.Up;
            thruster.SetFacingDirection(facing, facing, pitchFacing);
        } else if (rightDot > 0.9f) {
            // For a sideways thruster the first argument is mirrored instead: a right-facing
            // thruster behind midZ passes Left there. The other two keep the real facing.
            CubeFace facing = CubeFace.Right;
            CubeFace yawFacing = gridPosition.z >= midZ ? CubeFace.Right : CubeFace.Left;
            thruster.SetFacingDirection(yawFacing, facing, facing);
        } else if (rightDot < -0.9f) {
            CubeFace facing = CubeFace.Left;
            CubeFace yawFacing = gridPosition.z >= midZ ? CubeFace.Left : CubeFace.Right;
            thruster.SetFacingDirection(yawFacing, facing, facing);
        }
    }

    /// <summary>
    /// Grows a bounding box by one grid position. The y components are never touched.
    /// </summary>
    private void UpdateBounds(ref Int3 min, ref Int3 max, Byte3 position) {
        // On the first call the sentinel is replaced by the position's x and z. y stays -1, and
        // byte coordinates are never negative, so later calls never match the sentinel again.
        // Later calls widen the z range with Min and Max.
        if (min == -Int3.one) {
            min.x = max.x = position.x;
            min.z = max.z = position.z;
        } else {
            min.z = UnityEngine.Mathf.Min(min.z, (int)position.z);
            max.z = UnityEngine.Mathf.Max(max.z, (int)position.z);
            min.x = UnityEngine.Mathf.Max(min.x, (int)position.x);
            max.x = UnityEngine.Mathf.Min(max.x, (int)position.x);
        }
    }

    /// <summary>
    /// Scans every transform and keeps those that carry the component, in transform order. The
    /// other Get methods follow the same pattern.
    /// </summary>
    private System.Collections.Generic.List<CubeWheel> GetWheels(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        CubeWheel wheel = null;
        System.Collections.Generic.List<CubeWheel> result = new System.Collections.Generic.List<CubeWheel>();
        foreach (UnityEngine.Transform transform in transforms) {
            wheel = transform.GetComponent<CubeWheel>();
            if (wheel != null) {
                result.Add(wheel);
            }
        }
        return result;
    }

    private System.Collections.Generic.List<Simulation.Hardware.Movement.TankTracks.TankTrackComponentImplementor> GetTankTracks(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        Simulation.Hardware.Movement.TankTracks.TankTrackComponentImplementor track = null;
        System.Collections.Generic.List<Simulation.Hardware.Movement.TankTracks.TankTrackComponentImplementor> result = new System.Collections.Generic.List<Simulation.Hardware.Movement.TankTracks.TankTrackComponentImplementor>();
        foreach (UnityEngine.Transform transform in transforms) {
            track = transform.GetComponent<Simulation.Hardware.Movement.TankTracks.TankTrackComponentImplementor>();
            if (track != null) {
                result.Add(track);
            }
        }
        return result;
    }

    private System.Collections.Generic.List<Simulation.Hardware.Movement.Thruster.ThrusterComponentImplementor> GetThrusters(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        Simulation.Hardware.Movement.Thruster.ThrusterComponentImplementor thruster = null;
        System.Collections.Generic.List<Simulation.Hardware.Movement.Thruster.ThrusterComponentImplementor> result = new System.Collections.Generic.List<Simulation.Hardware.Movement.Thruster.ThrusterComponentImplementor>();
        foreach (UnityEngine.Transform transform in transforms) {
            thruster = transform.GetComponent<Simulation.Hardware.Movement.Thruster.ThrusterComponentImplementor>();
            if (thruster != null) {
                result.Add(thruster);
            }
        }
        return result;
    }

    private System.Collections.Generic.List<CubeHoverBlade> GetHoverBlades(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        CubeHoverBlade hoverBlade = null;
        System.Collections.Generic.List<CubeHoverBlade> result = new System.Collections.Generic.List<CubeHoverBlade>();
        foreach (UnityEngine.Transform transform in transforms) {
            hoverBlade = transform.GetComponent<CubeHoverBlade>();
            if (hoverBlade != null) {
                result.Add(hoverBlade);
            }
        }
        return result;
    }

    /// <summary>
    /// Collects legs like the other Get methods, then sorts them by ascending z. AssignLegPhases
    /// relies on this order, because it groups legs with equal z by scanning neighbours.
    /// </summary>
    private System.Collections.Generic.List<Simulation.CubeLeg> GetLegs(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        Simulation.CubeLeg leg = null;
        System.Collections.Generic.List<Simulation.CubeLeg> result = new System.Collections.Generic.List<Simulation.CubeLeg>();
        foreach (UnityEngine.Transform transform in transforms) {
            leg = transform.GetComponent<Simulation.CubeLeg>();
            if (leg != null) {
                // Cached values are refreshed before the leg is added, so the position read by the
                // sort and by the phase assignment is current.
                leg.UpdateCachedValues();
                result.Add(leg);
            }
        }
        result.Sort((Simulation.CubeLeg first, Simulation.CubeLeg second) => {
            UnityEngine.Vector3 firstPosition = first.position;
            return firstPosition.z.CompareTo(second.position.z);
        });
        return result;
    }

    /// <summary>
    /// Same as GetLegs for mech legs: refreshes cached values, then sorts by ascending z so that
    /// legs in one row sit next to each other.
    /// </summary>
    private System.Collections.Generic.List<Simulation.CubeMechLeg> GetMechLegs(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        Simulation.CubeMechLeg leg = null;
        System.Collections.Generic.List<Simulation.CubeMechLeg> result = new System.Collections.Generic.List<Simulation.CubeMechLeg>();
        foreach (UnityEngine.Transform transform in transforms) {
            leg = transform.GetComponent<Simulation.CubeMechLeg>();
            if (leg != null) {
                leg.UpdateCachedValues();
                result.Add(leg);
            }
        }
        result.Sort((Simulation.CubeMechLeg first, Simulation.CubeMechLeg second) => {
            UnityEngine.Vector3 firstPosition = first.position;
            return firstPosition.z.CompareTo(second.position.z);
        });
        return result;
    }

    private System.Collections.Generic.List<CubeAerofoil> GetAerofoils(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        CubeAerofoil aerofoil = null;
        System.Collections.Generic.List<CubeAerofoil> result = new System.Collections.Generic.List<CubeAerofoil>();
        foreach (UnityEngine.Transform transform in transforms) {
            aerofoil = transform.GetComponent<CubeAerofoil>();
            if (aerofoil != null) {
                result.Add(aerofoil);
            }
        }
        return result;
    }

    private System.Collections.Generic.List<Simulation.CubeSki> GetSkis(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        Simulation.CubeSki ski = null;
        System.Collections.Generic.List<Simulation.CubeSki> result = new System.Collections.Generic.List<Simulation.CubeSki>();
        foreach (UnityEngine.Transform transform in transforms) {
            ski = transform.GetComponent<Simulation.CubeSki>();
            if (ski != null) {
                result.Add(ski);
            }
        }
        return result;
    }

    /// <summary>
    /// Uses an index loop rather than foreach but yields the same list: rotor blades in transform
    /// order.
    /// </summary>
    private System.Collections.Generic.List<Simulation.Hardware.Movement.Rotors.RotorBladeComponentImplementor> GetRotorBlades(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        Simulation.Hardware.Movement.Rotors.RotorBladeComponentImplementor rotorBlade = null;
        System.Collections.Generic.List<Simulation.Hardware.Movement.Rotors.RotorBladeComponentImplementor> result = new System.Collections.Generic.List<Simulation.Hardware.Movement.Rotors.RotorBladeComponentImplementor>();
        for (int i = 0; i < transforms.Count; i++) {
            UnityEngine.Transform transform = transforms[i];
            rotorBlade = transform.GetComponent<Simulation.Hardware.Movement.Rotors.RotorBladeComponentImplementor>();
            if (rotorBlade != null) {
                result.Add(rotorBlade);
            }
        }
        return result;
    }

    /// <summary>
    /// Walks hover blades that have an input and records their grid bounds. Blades without an input
    /// are skipped.
    /// </summary>
    private void ConfigureHoverBlades(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        Int3 min = -Int3.one;
        Int3 max = -Int3.one;
        System.Collections.Generic.List<CubeHoverBlade> hoverBlades = GetHoverBlades(transforms);
        for (int i = 0; i < hoverBlades.Count; i++) {
            CubeHoverBlade hoverBlade = hoverBlades[i];
            if (hoverBlade.cubeInput == null) {
                continue;
            }
            gridLocationComponent = hoverBlade.GetComponent<CubeGridLocation>();
            UpdateBounds(ref min, ref max, gridLocationComponent.gridLocation);
        }
    }

    /// <summary>
    /// Gathers plain legs and mech legs, assigns step phases to both lists, then sets facing and
    /// front/back flags on the plain legs only.
    /// </summary>
    private void ConfigureLegs(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        Int3 min = -Int3.one;
        Int3 max = -Int3.one;
        System.Collections.Generic.List<Simulation.CubeLeg> legs = GetLegs(transforms);
        System.Collections.Generic.List<Simulation.CubeMechLeg> mechLegs = GetMechLegs(transforms);
        foreach (Simulation.CubeLeg leg in legs) {
            gridLocationComponent = leg.GetComponent<CubeGridLocation>();
            UpdateBounds(ref min, ref max, gridLocationComponent.gridLocation);
        }
        // Phases are assigned before ConfigureLeg runs. Both phase methods depend on the z-sorted
        // order the Get methods produced.
        AssignLegPhases(legs);
        AssignMechLegPhases(mechLegs);
        // The z bounds come from plain legs only, so this midpoint applies to ConfigureLeg and not
        // to mech legs.
        int midZ = (min.z + max.z) / 2;
        foreach (Simulation.CubeLeg leg in legs) {
            ConfigureLeg(leg, midZ);
        }
    }

    /// <summary>
    /// Walks the z-sorted legs one row at a time and gives them alternating step phases 0 and 1 in
    /// a serpentine order. For example, rows at z 0 and z 2, each with legs at x -1 and x 1: the
    /// first row runs left to right, giving x -1 phase 0 and x 1 phase 1. The second row runs right
    /// to left, giving x 1 phase 0 and x -1 phase 1, so diagonal legs step together.
    /// </summary>
    private void AssignLegPhases(System.Collections.Generic.List<Simulation.CubeLeg> legs) {
        System.Collections.Generic.List<Simulation.CubeLeg> row = new System.Collections.Generic.List<Simulation.CubeLeg>();
        int phase = 0;
        bool leftToRight = true;
        bool lastRowSingle = false;
        for (int i = 0; i < legs.Count; i++) {
            // The first leg not yet assigned sets the z of the current row.
            float rowZ = legs[i].position.z;
            row.Clear();
            // Collects the run of consecutive legs whose z lies within 0.001 of the row's z. The
            // scan stops at the first leg outside it, which is only correct because the list is
            // sorted by z.
            for (int j = i; j < legs.Count; j++) {
                UnityEngine.Vector3 position = legs[j].position;
                bool sameRow = UnityEngine.Mathf.Abs(position.z - rowZ) > -0.001f && UnityEngine.Mathf.Abs(position.z - rowZ) < 0.001f;
                if (sameRow) {
                    row.Add(legs[j]);
                } else {
                    break;
                }
            }
            // Sorting only the row copy by ascending x leaves the z order of the main list intact.
            row.Sort((Simulation.CubeLeg first, Simulation.CubeLeg second) => {
                UnityEngine.Vector3 firstPosition = first.position;
                return firstPosition.x.CompareTo(second.position.x);
            });
            // The phase counter is not reset between rows, so the phase a row starts with depends
            // on how many legs came before it.
            if (leftToRight) {
                for (int k = 0; k < row.Count; k++) {
                    row[k].legGraphics.stepPhase = phase;
                    if (++phase > 1) {
                        phase = 0;
                    }
                }
            } else {
                for (int k = row.Count - 1; k >= 0; k--) {
                    row[k].legGraphics.stepPhase = phase;
                    if (++phase > 1) {
                        phase = 0;
                    }
                }
            }
            // Direction flips after any row with several legs. A single-leg row flips it only if
            // the previous row was also single, so one lone leg does not reverse the pattern for
            // the row after it.
            if (lastRowSingle || row.Count > 1) {
                leftToRight = !leftToRight;
                lastRowSingle = false;
            } else {
                lastRowSingle = true;
            }
            // Skips past the rest of the row; together with the loop's i++, i lands on the first
            // leg of the next row.
            i += row.Count - 1;
        }
    }

    /// <summary>
    /// Same row-by-row serpentine assignment as AssignLegPhases, but for mech legs and with a phase
    /// range that depends on the leg count.
    /// </summary>
    private void AssignMechLegPhases(System.Collections.Generic.List<Simulation.CubeMechLeg> legs) {
        System.Collections.Generic.List<Simulation.CubeMechLeg> row = new System.Collections.Generic.List<Simulation.CubeMechLeg>();
        int phase = 0;
        int maxPhase = 0;
        bool leftToRight = true;
        bool lastRowSingle = false;
        // Exactly three mech legs cycle phases 0, 1, 2. Any other count cycles 0 and 1. For three
        // legs in separate rows the phases come out 0, 1 and 2, one per leg.
        if (legs.Count == 3) {
            maxPhase = 2;
        } else {
            maxPhase = 1;
        }
        for (int i = 0; i < legs.Count; i++) {
            float rowZ = legs[i].position.z;
            row.Clear();
            for (int j = i; j < legs.Count; j++) {
                UnityEngine.Vector3 position = legs[j].position;
                bool sameRow = UnityEngine.Mathf.Abs(position.z - rowZ) > -0.001f && UnityEngine.Mathf.Abs(position.z - rowZ) < 0.001f;
                if (sameRow) {
                    row.Add(legs[j]);
                } else {
                    break;
                }
            }
            // Rows are ordered by ascending x with the shared static comparer before phases are
            // handed out.
            row.Sort(CompareMechLegsByX);
            if (leftToRight) {
                for (int k = 0; k < row.Count; k++) {
                    row[k].legGraphics.stepPhase = phase;
                    if (++phase > maxPhase) {
                        phase = 0;
                    }
                }
            } else {
                for (int k = row.Count - 1; k >= 0; k--) {
                    row[k].legGraphics.stepPhase = phase;
                    if (++phase > maxPhase) {
                        phase = 0;
                    }
                }
            }
            if (lastRowSingle || row.Count > 1) {
                leftToRight = !leftToRight;
                lastRowSingle = false;
            } else {
                lastRowSingle = true;
            }
            i += row.Count - 1;
        }
    }

    /// <summary>
    /// Sets the leg's facing from its forward axis, checking up/down before front/back and
    /// sideways. For all horizontal facings, isBackLeg is true exactly when the leg's z is below
    /// midZ. Up- and down-facing legs never have isBackLeg written here.
    /// </summary>
    private void ConfigureLeg(Simulation.CubeLeg leg, int midZ) {
        gridLocationComponent = leg.GetComponent<CubeGridLocation>();
        gridPosition = gridLocationComponent.gridLocation;
        float forwardDot = UnityEngine.Vector3.Dot(leg.forward, UnityEngine.Vector3.forward);
        float rightDot = UnityEngine.Vector3.Dot(leg.forward, UnityEngine.Vector3.right);
        float upDot = UnityEngine.Vector3.Dot(leg.forward, UnityEngine.Vector3.up);
        if (upDot > 0.9f) {
            leg.legData.SetFacingDirection(CubeFace.Up);
        } else if (upDot < -0.9f) {
            leg.legData.SetFacingDirection(CubeFace.Down);
        } else if (forwardDot > 0.9f) {
            leg.legData.SetFacingDirection(CubeFace.Front);
            if (gridPosition.z >= midZ) {
                leg.legData.isBackLeg = false;
            } else {
                leg.legData.isBackLeg = true;
            }
        } else if (forwardDot < -0.9f) {
            leg.legData.SetFacingDirection(CubeFace.Back);
            if (gridPosition.z >= midZ) {
                leg.legData.isBackLeg = false;
            } else {
                leg.legData.isBackLeg = true;
            }
        } else if (rightDot > 0.9f) {
            leg.legData.SetFacingDirection(CubeFace.Right);
            if (gridPosition.z >= midZ) {
                leg.legData.isBackLeg = false;
            } else {
                leg.legData.isBackLeg = true;
            }
        } else if (rightDot < -0.9f) {
            leg.legData.SetFacingDirection(CubeFace.Left);
            if (gridPosition.z >= midZ) {
                leg.legData.isBackLeg = false;
            } else {
                leg.legData.isBackLeg = true;
            }
        }
    }

    /// <summary>
    /// Marks each ski as at the back of the machine when its z is below the z midpoint of all skis.
    /// </summary>
    private void ConfigureSkis(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        Int3 min = -Int3.one;
        Int3 max = -Int3.one;
        System.Collections.Generic.List<Simulation.CubeSki> skis = GetSkis(transforms);
        foreach (Simulation.CubeSki ski in skis) {
            gridLocationComponent = ski.GetComponent<CubeGridLocation>();
            UpdateBounds(ref min, ref max, gridLocationComponent.gridLocation);
        }
        int midZ = (min.z + max.z) / 2;
        foreach (Simulation.CubeSki ski in skis) {
            gridLocationComponent = ski.GetComponent<CubeGridLocation>();
            // Integer division rounds the midpoint down. Bounds 2 and 7 give midZ 4, so a ski at z
            // 3 is at the back and one at z 4 is not.
            ski.backOfMachine = gridLocationComponent.gridLocation.z < midZ;
        }
    }

    /// <summary>
    /// Finds the z midpoint of all rotor blades and passes it to ConfigureRotorBlade for each one.
    /// </summary>
    private void ConfigureRotorBlades(Svelto.DataStructures.FasterList<UnityEngine.Transform> transforms) {
        Int3 min = -Int3.one;
        Int3 max = -Int3.one;
        System.Collections.Generic.List<Simulation.Hardware.Movement.Rotors.RotorBladeComponentImplementor> rotorBlades = GetRotorBlades(transforms);
        for (int i = 0; i < rotorBlades.Count; i++) {
            Simulation.Hardware.Movement.Rotors.RotorBladeComponentImplementor rotorBlade = rotorBlades[i];
            gridLocationComponent = rotorBlade.GetComponent<CubeGridLocation>();
            UpdateBounds(ref min, ref max, gridLocationComponent.gridLocation);
        }
        int midZ = (min.z + max.z) / 2;
        for (int i = 0; i < rotorBlades.Count; i++) {
            Simulation.Hardware.Movement.Rotors.RotorBladeComponentImplementor rotorBlade = rotorBlades[i];
            ConfigureRotorBlade(rotorBlade, midZ);
        }
    }

    /// <summary>
    /// Sets facing from the blade's up axis. Blades facing front or back get only a facing.
    /// Vertical blades may get reverseRotation, and sideways blades get a facing mirrored by their
    /// side of midZ.
    /// </summary>
    private void ConfigureRotorBlade(Simulation.Hardware.Movement.Rotors.RotorBladeComponentImplementor rotorBlade, int midZ) {
        gridLocationComponent = rotorBlade.GetComponent<CubeGridLocation>();
        gridPosition = gridLocationComponent.gridLocation;
        float forwardDot = UnityEngine.Vector3.Dot(rotorBlade.T.up, UnityEngine.Vector3.forward);
        float rightDot = UnityEngine.Vector3.Dot(rotorBlade.T.up, UnityEngine.Vector3.right);
        float upDot = UnityEngine.Vector3.Dot(rotorBlade.T.up, UnityEngine.Vector3.up);
        if (forwardDot > 0.9f) {
            rotorBlade.rotorData.facingDirection = CubeFace.Front;
        } else if (forwardDot < -0.9f) {
            rotorBlade.rotorData.facingDirection = CubeFace.Back;
        } else if (upDot > 0.9f) {
            rotorBlade.rotorData.facingDirection = CubeFace.Up;
            if (gridPosition.z < midZ) {
                rotorBlade.rotorData.reverseRotation = true;
            }
        } else if (upDot < -0.9f) {
            rotorBlade.rotorData.facingDirection = CubeFace.Down;
            if (gridPosition.z >= midZ) {
                rotorBlade.rotorData.reverseRotation = true;
            }
        } else if (rightDot > 0.9f) {
            rotorBlade.rotorData.facingDirection = gridPosition.z >= midZ ? CubeFace.Right : CubeFace.Left;
        } else if (rightDot < -0.9f) {
            rotorBlade.rotorData.facingDirection = gridPosition.z >= midZ ? CubeFace.Left : CubeFace.Right;
        }
    }

    /// <summary>
    /// Orders mech legs by ascending x position. It is used to sort one row of equal-z legs before
    /// phases are assigned.
    /// </summary>
    private static int CompareMechLegsByX(Simulation.CubeMechLeg first, Simulation.CubeMechLeg second) {
        UnityEngine.Vector3 firstPosition = first.position;
        return firstPosition.x.CompareTo(second.position.x);
    }
}
