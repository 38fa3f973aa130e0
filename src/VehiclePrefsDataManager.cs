using System.Collections.Generic;
using UnityEngine;

using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

// Class to track the player's vehicle data (lock state, body colour), the vehicle twin of
// SeasonPrefsDataManager: a list of solneNiaPrefsVehicle kept in its own file.
public class VehiclePrefsDataManager
{
    #region Property Delcaration
    private static VehiclePrefsDataManager m_Instance = null;
    private List<solneNiaPrefsVehicle> m_RaceCityVehiclesList = new List<solneNiaPrefsVehicle>();   // Store all the vehicle data
    #endregion

    /// <summary>
    /// Read on each use, so the file follows Application.persistentDataPath.
    /// </summary>
    private static string VehiclesPrefsPath
    {
        get
        {
            return Application.persistentDataPath + "/vehicleprefsdata.sd";
        }
    }

    // Only the vehicle data types may be read back from the prefs file
    private sealed class VehiclePrefsBinder : SerializationBinder
    {
        private static readonly Type[] AllowedTypes =
        {
            typeof(List<solneNiaPrefsVehicle>),
            typeof(solneNiaPrefsVehicle),
            typeof(solneNiaPrefsVehicle[])
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type allowedType in AllowedTypes)
            {
                if (allowedType.FullName == typeName)
                {
                    return allowedType;
                }
            }
            throw new SerializationException("Unexpected type in vehicle prefs: " + typeName);
        }
    }

    #region Public_Function
    private VehiclePrefsDataManager()
    {
        LoadVehicles();     // Load the information stored in file
    }

    public static VehiclePrefsDataManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new VehiclePrefsDataManager();
            }
            return m_Instance;
        }
    }

    private void SaveVehicles()
    {
        BinaryFormatter bf = new BinaryFormatter();
        using (FileStream file = File.Create(VehiclesPrefsPath))
        {
            bf.Serialize(file, m_RaceCityVehiclesList);
        }
    } // Save the vehicle list data in the file

    private void LoadVehicles()
    {
        if (isRaceCityVehiclesPrefsExist())
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new VehiclePrefsBinder();
            // As in SeasonPrefsDataManager, a corrupt file is logged and the list starts empty.
            try
            {
                using (FileStream file = File.Open(VehiclesPrefsPath, FileMode.Open))
                {
                    m_RaceCityVehiclesList = (List<solneNiaPrefsVehicle>)bf.Deserialize(file);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("VehiclePrefsDataManager : LoadVehicles : " + e.Message);
            }
        }
    } // Load vehicle data stored in file

    public bool isRaceCityVehiclesPrefsExist()
    {
        return File.Exists(VehiclesPrefsPath);
    } // check whether the vehicle prefs file exists or not

    public List<solneNiaPrefsVehicle> getRaceCityVehiclesList()
    {
        return m_RaceCityVehiclesList;
    }

    /// <summary>
    /// A null list is refused. The list is kept by reference.
    /// </summary>
    public bool setRaceCityVehiclesList(List<solneNiaPrefsVehicle> vehiclesList, bool autoSave)
    {
        if (vehiclesList != null)
        {
            m_RaceCityVehiclesList = vehiclesList;
            if (autoSave)
            {
                SaveVehicles();
            }
            return true;
        }
        return false;
    }

    private solneNiaPrefsVehicle getRaceCityVehicle(int vehicleId)
    {
        if (m_RaceCityVehiclesList != null)
        {
            // The first match wins.
            for (int i = 0; i < m_RaceCityVehiclesList.Count; i++)
            {
                if (m_RaceCityVehiclesList[i].m_RaceCityVehicleID == vehicleId)
                {
                    return m_RaceCityVehiclesList[i];
                }
            }
        }
        return null;
    } // Return specfic vehicle data

    /// <summary>
    /// An unknown vehicle counts as locked.
    /// </summary>
    public bool isVehicleUnlocked(int vehicleId)
    {
        solneNiaPrefsVehicle vehicle = getRaceCityVehicle(vehicleId);
        if (vehicle != null)
        {
            return !vehicle.m_IsRaceCityVehicleLocked;
        }
        return false;
    }

    /// <summary>
    /// An unknown vehicle, or one without a stored colour, gives white.
    /// </summary>
    public Color GetVehicleBodyColor(int vehicleId)
    {
        solneNiaPrefsVehicle vehicle = getRaceCityVehicle(vehicleId);
        if (vehicle != null && vehicle.m_BodyColor != null && vehicle.m_BodyColor.Length >= 4)
        {
            float[] c = vehicle.m_BodyColor;
            return new Color(c[0], c[1], c[2], c[3]);
        }
        return Color.white;
    }

    /// <summary>
    /// Stores the colour as RGBA, like the solneNiaPrefsVehicle constructor, and saves.
    /// </summary>
    public bool updateRaceCityVehicleBodyColor(int vehicleId, Color bodyColor)
    {
        solneNiaPrefsVehicle vehicle = getRaceCityVehicle(vehicleId);
        if (vehicle != null)
        {
            vehicle.m_BodyColor = new float[] { bodyColor.r, bodyColor.g, bodyColor.b, bodyColor.a };
            SaveVehicles();
            return true;
        }
        return false;
    }

    /// <summary>
    /// As in SeasonPrefsDataManager.updateLevel: without isForceUpdate only a locked vehicle
    /// changes, so an unlocked vehicle never locks again. Returns true when the state changed.
    /// </summary>
    public bool updateRaceCityVehicleLockState(int vehicleId, bool isLocked, bool isForceUpdate, bool saveAutomatically)
    {
        bool flag = false;

        solneNiaPrefsVehicle vehicle = getRaceCityVehicle(vehicleId);
        if (vehicle != null)
        {
            if (isForceUpdate || vehicle.m_IsRaceCityVehicleLocked)
            {
                vehicle.m_IsRaceCityVehicleLocked = isLocked;
                flag = true;
            }
            if (saveAutomatically)
            {
                SaveVehicles();
            }
        }
        return flag;
    }
    #endregion
}
