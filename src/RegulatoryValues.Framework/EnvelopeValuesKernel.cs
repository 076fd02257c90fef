/*
 * Works out, for one building envelope element, a maximum allowed thermal transmittance (the
 * limit) and a reference transmittance, each for the request's winter zone. GetRegulatoryValues
 * stores the request, derives the _externalValues flag from Btr, then runs the limit path and
 * afterwards the reference path. Both paths write into one shared three-slot _values array, one
 * slot per winter zone. The last step of each path maps WinterZone to a slot and copies it into
 * the response. The helpers pick tables by calculation model, region, unit type, envelope type and
 * surrounding place, and several borrow another helper's table; a slot left at -1 means no value.
 */
using CalculationModel.Domain.Enums;
using ProcessObjects.Domain.Enums;
using RegulatoryValues.Framework.Contracts;

namespace RegulatoryValues.Framework;

/// <summary>
/// Each call's request, flag, working array and response live in instance fields, so two calls
/// running at the same time on one instance would overwrite each other's state.
/// </summary>
public class EnvelopeValuesKernel
{

    /// <summary>
    /// True when Btr is above 0.7 or below 0. It is set once per call by CheckExternalValues, and
    /// most table helpers read it to choose between two sets of figures.
    /// </summary>
    private bool _externalValues;
    /// <summary>
    /// Request of the current call. Helpers use it without null checks, which holds because they
    /// only run after GetRegulatoryValues has found it not null.
    /// </summary>
    private EnvelopeValuesRequest? _request;
    /// <summary>
    /// Working values for winter zones 1, 2 and 3 at indexes 0, 1 and 2, with -1 meaning no value.
    /// Some helpers write single slots and others replace the whole array.
    /// </summary>
    private double[] _values = new double[3] { -1, -1, -1 };
    /// <summary>
    /// Replaced by a fresh instance at the start of every call before anything is written, so a
    /// response already returned is not changed by later calls.
    /// </summary>
    private EnvelopeValuesResponse _response = new();
    /// <summary>
    /// On a null request the fresh, unfilled response is returned. The other fields then keep
    /// whatever an earlier call left in them.
    /// </summary>
    public EnvelopeValuesResponse GetRegulatoryValues(EnvelopeValuesRequest? request)
    {
        _request = request;
        _response = new();
        if (_request != null)
        {
            // Reset once per call. The limit helpers may leave slots at -1. The reference helpers
            // write all three slots on every branch, so limit figures never reach the reference.
            _values = new double[3] { -1, -1, -1 };
            // Must run before both paths, because the table helpers read _externalValues.
            CheckExternalValues();

            // get regulatory limits
            GetTransmittanceLimits();

            // get regulatory reference
            GetTransmittanceReference();
        }

        return _response;
    }

    /// <summary>
    /// Sets ThermalTransmittanceLimit. Elements in contact with soil get -1 and return at once,
    /// skipping every table and the zone mapping at the end.
    /// </summary>
    private void GetTransmittanceLimits()
    {
        if (_request.IsInContactWithSoil)
        {
            _response.ThermalTransmittanceLimit = -1;
            return;
        }

        // new, or refurbishment without changes - return -1 => No limit
        if (_request.ProcessType == ProcessTypeEn.En.NewBuildingOrSpace || (_request.ProcessType == ProcessTypeEn.En.Refurbishment && _request.WasChanged == false))
        {
            // New buildings or spaces, and refurbishments whose WasChanged is false, also get no
            // limit. Only changed refurbishments and other process types go on to the tables.
            _response.ThermalTransmittanceLimit = -1;
            return;
        }

        // wich kind of limits
        // operations X
        var operationX = false;
        // Operation X covers only the two listed operation types. With external values it applies
        // to every envelope type, without them only to windows. Example: a wall under
        // ReplaceXOperation with Btr 0.5 takes the normal tables below.
        if (_request.OperationType is OperationTypeEn.En.ReplaceXOperation or OperationTypeEn.En.WindowReplaceWithHighbeadedX)
        {
            if (_externalValues)
                operationX = true;
            if (!_externalValues && _request.EnvelopeType == EnvelopeTypeEn.En.Window)
                operationX = true;
        }

        // Window X limits are fixed at 4.5, 4.0 and 4.0; every other envelope type goes to the
        // opaque X table.
        if (operationX)
        {
            // check if its window envelope type or any other
            if (_request.EnvelopeType == EnvelopeTypeEn.En.Window)
                WindowEnvelopeOperationXTransmittanceLimits();
            else
                OpaqueEnvelopeOperationXTransmittanceLimits();
        }
        // not operation X - all other cases
        else
        {
            // envelope type depending
            switch (_request.EnvelopeType)
            {
                // opaque envelope
                case EnvelopeTypeEn.En.OpaqueEnvelope:
                    // Rccte2007 takes the Dec2013 table and every other model the Jan2016 one. The
                    // Jan2016 helper itself falls back to Dec2013 when external values are off.
                    if (_request.CalculationModel == CalculationModelEn.En.Rccte2007)
                        OpaqueEnvelopeDec2013TransmittanceLimits();
                    else
                        OpaqueEnvelopeJan2016TransmittanceLimits();
                    break;
                // transparent envelope
                case EnvelopeTypeEn.En.Window:
                    // Windows under Rccte2007 get no table here, so their limit stays -1.
                    if (_request.CalculationModel != CalculationModelEn.En.Rccte2007)
                        WindowEnvelopeJan2016TransmittanceLimits();
                    break;
                // wall to Ptp
                case EnvelopeTypeEn.En.PtpWallLowPermanence:
                case EnvelopeTypeEn.En.PtpWallHighPermanence:
                case EnvelopeTypeEn.En.ZoneSeparationWall:
                case EnvelopeTypeEn.En.InEnvelopeWall:
                    // The >= test relies on the enum's declared order. NPB52Empirical and every
                    // model declared after it use the Jul2021 rules, while other models except
                    // Rccte2007 use Jan2016. Envelope types not listed in this switch keep -1.
                    if (_request.CalculationModel == CalculationModelEn.En.Rccte2007)
                        PtpEnvelopeDec2013TransmittanceLimits();
                    else if (_request.CalculationModel >= CalculationModelEn.En.NPB52Empirical)
                        PtpEnvelopeJul2021TransmittanceLimits();
                    else
                        PtpEnvelopeJan2016TransmittanceLimits();
                    break;
            }
        }

        // An unknown zone gives -1. Example: an external-values opaque wall from exterior under
        // Rccte2007 fills 1.75, 1.60 and 1.45, so Zone2 reads slot 1 and returns 1.60.
        _response.ThermalTransmittanceLimit = _request.WinterZone switch
        {
            WinterZoneEn.En.Zone1 => _values[0],
            WinterZoneEn.En.Zone2 => _values[1],
            WinterZoneEn.En.Zone3 => _values[2],
            _ => -1,
        };
    }
    #region EnvelopeTransmittanceLimits

    /// <summary>
    /// Fills the Dec2013 opaque limits. Non-residential units without external values return with
    /// the slots unchanged, normally -1. Every place other than Exterior takes the second pair of
    /// tables.
    /// </summary>
    private void OpaqueEnvelopeDec2013TransmittanceLimits()
    {
        if (!_externalValues && _request.UnitType == UnitTypeEn.En.NonResidential)
            return;

        if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)   // from exterior
        {
            // External values give the lower figures in every zone, e.g. 1.75 against 2.00 for
            // zone 1 from exterior.
            if (_externalValues)
            {
                _values[0] = 1.75;// Zona Interior 1 - localidades do Interior do Pais, abaixo de 500 m de altitude
                _values[1] = 1.60;// Zona Interior 2 - localidades do Interior do Pais, acima de 500 m de altitude
                _values[2] = 1.45;// Zona do Litoral - todas as localidades do Litoral e informação por defeito
            }
            else
            {
                _values[0] = 2.00;// Zona Interior 1 - localidades do Interior do Pais, abaixo de 500 m de altitude
                _values[1] = 2.00;// Zona Interior 2 - localidades do Interior do Pais, acima de 500 m de altitude
                _values[2] = 1.90;// Zona do Litoral - todas as localidades do Litoral e informação por defeito
            }
        }
        else // from interior
        {
            if (_externalValues)
            {
                _values[0] = 1.25;// Zona Interior 1 - localidades do Interior do Pais, abaixo de 500 m de altitude
                _values[1] = 1.00;// Zona Interior 2 - localidades do Interior do Pais, acima de 500 m de altitude
                _values[2] = 0.9;// Zona do Litoral - todas as localidades do Litoral e informação por defeito
            }
            else
            {
                _values[0] = 1.65;// Zona Interior 1 - localidades do Interior do Pais, abaixo de 500 m de altitude
                _values[1] = 1.30;// Zona Interior 2 - localidades do Interior do Pais, acima de 500 m de altitude
                _values[2] = 1.20;// Zona do Litoral - todas as localidades do Litoral e informação por defeito
            }
        }
    }

    /// <summary>
    /// Fills the Jan2016 opaque limits. Without external values it only repeats the Dec2013 rules.
    /// With them, non-residential units under NPB52Empirical take one fixed table whatever the
    /// region. Other cases pick a table by region, and a region not named in the switch leaves the
    /// slots unchanged.
    /// </summary>
    private void OpaqueEnvelopeJan2016TransmittanceLimits()
    {
        if (!_externalValues)
        {
            OpaqueEnvelopeDec2013TransmittanceLimits();
            return;
        }

        if (_request.CalculationModel == CalculationModelEn.En.NPB52Empirical && _request.UnitType == UnitTypeEn.En.NonResidential)
        {
            if (!_externalValues)
                return;
            // U, wall, ZPH,limite
            if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)   // from exterior
            {
                _values[0] = 0.7; //Z1
                _values[1] = 0.6; //Z2
                _values[2] = 0.5; //Z3
            }
            else // from interior
            {
                _values[0] = 0.5; //Z1
                _values[1] = 0.45; //Z2
                _values[2] = 0.4; //Z3
            }
            return;
        }

        switch (_request.Region)
        {
            case RegionsEn.En.Mainland:
                if (_request.UnitType == UnitTypeEn.En.Residential)
                {
                    if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior) // from exterior
                    {
                        _values[0] = 0.5; // Zona Interior 1 - Z1
                        _values[1] = 0.4; // Zona Interior 2 - Z2
                        _values[2] = 0.35; // Zona do Litoral - Z3
                    }
                    else // from interior
                    {
                        _values[0] = 0.4;
                        _values[1] = 0.35;
                        _values[2] = 0.3;
                    }
                }
                else
                {
                    if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior) // from exterior
                    {
                        _values[0] = 0.7;
                        _values[1] = 0.6;
                        _values[2] = 0.5;
                    }
                    else // from interior
                    {
                        _values[0] = 0.5;
                        _values[1] = 0.45;
                        _values[2] = 0.4;
                    }
                }
                break;
            // In Madeira, residential figures depend on the model. NPB52Empirical uses the
            // mainland figures, while other models use higher ones, e.g. 0.7 against 0.5 for zone
            // 1 from exterior.
            case RegionsEn.En.Madeira:
                if (_request.UnitType == UnitTypeEn.En.Residential)
                {
                    if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior) // from exterior
                    {
                        if (_request.CalculationModel == CalculationModelEn.En.NPB52Empirical)
                        {
                            _values[0] = 0.5; // Zona Interior 1 - Z1
                            _values[1] = 0.4; // Zona Interior 2 - Z2
                            _values[2] = 0.35; // Zona do Litoral - Z3
                        }
                        else
                        {
                            _values[0] = 0.7; // Zona Interior 1 - Z1
                            _values[1] = 0.6; // Zona Interior 2 - Z2
                            _values[2] = 0.45; // Zona do Litoral - Z3
                        }
                    }
                    else // from interior
                    {
                        if (_request.CalculationModel == CalculationModelEn.En.NPB52Empirical)
                        {
                            _values[0] = 0.4; // Zona Interior 1 - Z1
                            _values[1] = 0.35; // Zona Interior 2 - Z2
                            _values[2] = 0.3; // Zona do Litoral - Z3
                        }
                        else
                        {
                            _values[0] = 0.45; // Zona Interior 1 - Z1
                            _values[1] = 0.4; // Zona Interior 2 - Z2
                            _values[2] = 0.35; // Zona do Litoral - Z3
                        }
                    }
                }
                else
                {
                    // Non-residential Madeira figures do not depend on the model.
                    if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)   // from exterior
                    {
                        _values[0] = 1.4;  // Zona Interior 1 - Z1
                        _values[1] = 0.9;  // Zona Interior 2 - Z2
                        _values[2] = 0.5;  // Zona do Litoral - Z3
                    }
                    else
                    {
                        _values[0] = 0.8;  // Zona Interior 1 - Z1
                        _values[1] = 0.6;  // Zona Interior 2 - Z2
                        _values[2] = 0.4;  // Zona do Litoral - Z3
                    }
                }
                break;
            // This branch is reached only with external values, so the Acores get the lower
            // Dec2013 external figures.
            case RegionsEn.En.Acores:
                OpaqueEnvelopeDec2013TransmittanceLimits();
                break;
        }

    }

    /// <summary>
    /// Fills the Jan2016 window limits. Non-residential units under a model other than
    /// NPB52Empirical and without external values skip it and keep -1. Residential units choose by
    /// region, Acores against the rest, and non-residential ones by model.
    /// </summary>
    private void WindowEnvelopeJan2016TransmittanceLimits()
    {
        if (_request.CalculationModel != CalculationModelEn.En.NPB52Empirical && _request.UnitType == UnitTypeEn.En.NonResidential && !_externalValues)
            return;

        if (_request.UnitType == UnitTypeEn.En.Residential)
        {
            if (_request.Region == RegionsEn.En.Acores)
            {
                _values[0] = 2.9;  // Zona Interior 1 - Z1
                _values[1] = 2.6;  // Zona Interior 2 - Z2
                _values[2] = 2.4;  // Zona do Litoral - Z3
            }
            else
            {
                _values[0] = 2.8;
                _values[1] = 2.4;
                _values[2] = 2.2;
            }
        }
        else
        {
            // Example: a non-residential window in zone 1 gets 3.3 under NPB52Empirical and 4.3
            // under any other model.
            if (_request.CalculationModel == CalculationModelEn.En.NPB52Empirical)
            {
                _values[0] = 3.3;
                _values[1] = 3.3;
                _values[2] = 3.3;
            }
            else
            {
                _values[0] = 4.3;
                _values[1] = 3.3;
                _values[2] = 3.3;
            }
        }
    }


    /// <summary>
    /// Fills the Jul2021 limits for these walls, chosen by Btr directly rather than by the external
    /// flag. Residential units in the Acores use the opaque Jan2016 rules instead. Otherwise Btr
    /// below 0 gives 0.9 in every zone, Btr above 0.7 gives the Dec2013 external figures, and for
    /// residential units Btr from 0 to 0.7 inclusive gives the Dec2013 non-external figures.
    /// </summary>
    private void PtpEnvelopeJul2021TransmittanceLimits()
    {
        if (_request.UnitType == UnitTypeEn.En.Residential)
        {
            if (_request.Region == RegionsEn.En.Acores)
            {
                OpaqueEnvelopeJan2016TransmittanceLimits();
                return;
            }
            // A Btr below 0 also sets _externalValues, yet this branch ignores place and gives 0.9
            // everywhere.
            if (_request.Btr < 0) // nao tem btr - valores significativos
            {
                _values[0] = 0.9;
                _values[1] = 0.9;
                _values[2] = 0.9;
            }
            else if (_request.Btr > 0.7)
            {
                // from exterior
                if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)
                {
                    _values[0] = 1.75;
                    _values[1] = 1.60;
                    _values[2] = 1.45;
                }
                else
                {
                    _values[0] = 1.25;
                    _values[1] = 1.00;
                    _values[2] = 0.9;
                }
            }
            else
            {
                // from exterior
                if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)
                {
                    _values[0] = 2.00;
                    _values[1] = 2.00;
                    _values[2] = 1.90;
                }
                else
                {
                    _values[0] = 1.65;
                    _values[1] = 1.30;
                    _values[2] = 1.20;
                }
            }
        }
        else
        {
            // For non-residential units, a Btr from 0 to 0.7 inclusive sets nothing, so e.g. Btr
            // 0.5 leaves -1 in every zone.
            if (_request.Btr < 0) // nao tem btr - valores significativos
            {
                _values[0] = 0.9;
                _values[1] = 0.9;
                _values[2] = 0.9;
            }
            else if (_request.Btr > 0.7)
            {
                // from exterior
                if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)
                {
                    _values[0] = 1.75;
                    _values[1] = 1.60;
                    _values[2] = 1.45;
                }
                else
                {
                    _values[0] = 1.25;
                    _values[1] = 1.00;
                    _values[2] = 0.9;
                }
            }
        }
    }

    /// <summary>
    /// Starts from the Dec2013 opaque limits. For residential units it then caps each slot at twice
    /// AdjacentEnvelopeUValue and finally raises any slot below 0.9 to 0.9. The floor runs last, so
    /// it wins. Example: external figures from exterior (1.75, 1.60, 1.45) with an adjacent U of
    /// 0.6 all become 1.2. With an adjacent U of 0.4 they are capped at 0.8 and then lifted to 0.9.
    /// </summary>
    private void PtpEnvelopeDec2013TransmittanceLimits()
    {
        OpaqueEnvelopeDec2013TransmittanceLimits();

        if (_request.UnitType == UnitTypeEn.En.Residential)
        {
            // A zero or negative adjacent U-value makes this product non-positive and skips the
            // cap.
            var adjacentEnvelopeLimit = 2.0 * _request.AdjacentEnvelopeUValue;
            if (adjacentEnvelopeLimit > 0)
            {
                if (_values[0] > adjacentEnvelopeLimit)
                    _values[0] = adjacentEnvelopeLimit;
                if (_values[1] > adjacentEnvelopeLimit)
                    _values[1] = adjacentEnvelopeLimit;
                if (_values[2] > adjacentEnvelopeLimit)
                    _values[2] = adjacentEnvelopeLimit;
            }
            if (_values[0] < 0.9)
                _values[0] = 0.9;
            if (_values[1] < 0.9)
                _values[1] = 0.9;
            if (_values[2] < 0.9)
                _values[2] = 0.9;
        }
    }

    /// <summary>
    /// Residential units get 0.9 in every zone; others use the opaque Jan2016 rules.
    /// </summary>
    private void PtpEnvelopeJan2016TransmittanceLimits()
    {
        if (_request.UnitType == UnitTypeEn.En.Residential)
        {
            _values[0] = 0.9;
            _values[1] = 0.9;
            _values[2] = 0.9;
        }
        else
        {
            OpaqueEnvelopeJan2016TransmittanceLimits();
        }
    }

    /// <summary>
    /// Opaque limits for operation X. The Acores use the opaque Jan2016 rules. Other regions get a
    /// new array chosen by surrounding place, and places other than Exterior and Interior get their
    /// own middle table.
    /// </summary>
    private void OpaqueEnvelopeOperationXTransmittanceLimits()
    {
        if (_request.Region == RegionsEn.En.Acores)
        {
            OpaqueEnvelopeJan2016TransmittanceLimits();
            return;
        }

        switch (_request.EnvelopePlace)
        {
            case SurroundingPlaceEn.En.Exterior:
                _values = new double[3] { 1.7, 1.5, 1.4 };
                break;
            case SurroundingPlaceEn.En.Interior:
                _values = new double[3] { 0.8, 0.7, 0.6 };
                break;
            default:
                _values = new double[3] { 1.0, 0.9, 0.8 };
                break;
        }
    }

    /// <summary>
    /// The window limits for operation X are the same for every region, unit type and model.
    /// </summary>
    private void WindowEnvelopeOperationXTransmittanceLimits()
    {
        _values = new double[3] { 4.5, 4.0, 4.0 };
    }
    #endregion

    #region EnvelopeTransmittanceReferences

    /// <summary>
    /// Sets ThermalTransmittanceReference for every non-null request, including the soil,
    /// new-building and unchanged-refurbishment cases whose limit is -1. Apart from soil contact,
    /// the model picks the Jul2021, Dec2013 or Jan2016 tables and the envelope type picks window or
    /// opaque.
    /// </summary>
    private void GetTransmittanceReference()
    {
        // Soil contact is checked before the model, so it gives 0.5 in every zone whatever the
        // other inputs.
        if (_request.IsInContactWithSoil)
        {
            _values = new double[3] { 0.5, 0.5, 0.5 };
        }
        else if (_request.CalculationModel >= CalculationModelEn.En.NPB52Empirical)
        {
            // check if its window envelope type or any other
            if (_request.EnvelopeType == EnvelopeTypeEn.En.Window)
                WindowEnvelopeJul2021TransmittanceReferences();
            else
                OpaqueEnvelopeJul2021TransmittanceReferences();
        }
        else if (_request.CalculationModel == CalculationModelEn.En.Rccte2007)
        {
            // check if its window envelope type or any other
            if (_request.EnvelopeType == EnvelopeTypeEn.En.Window)
                WindowEnvelopeDec2013TransmittanceReferences();
            else
                OpaqueEnvelopeDec2013TransmittanceReferences();
        }
        else
        {
            // check if its window envelope type or any other
            if (_request.EnvelopeType == EnvelopeTypeEn.En.Window)
                WindowEnvelopeJan2016TransmittanceReferences();
            else
                OpaqueEnvelopeJan2016TransmittanceReferences();
        }

        // Same zone mapping as for the limit; an unknown zone gives -1 even though all slots were
        // filled.
        _response.ThermalTransmittanceReference = _request.WinterZone switch
        {
            WinterZoneEn.En.Zone1 => _values[0],
            WinterZoneEn.En.Zone2 => _values[1],
            WinterZoneEn.En.Zone3 => _values[2],
            _ => -1,
        };
    }

    /// <summary>
    /// Jul2021 opaque references, split by Mainland against every other region. The external flag
    /// matters only for residential units, where it gives the lower figures, e.g. mainland zone 1
    /// from exterior is 0.5 with external values and 0.8 without.
    /// </summary>
    private void OpaqueEnvelopeJul2021TransmittanceReferences()
    {
        if (_request.Region == RegionsEn.En.Mainland)
        {
            if (_request.UnitType == UnitTypeEn.En.Residential)
            {
                if (_externalValues)
                {
                    if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)
                    {
                        _values[0] = 0.5;
                        _values[1] = 0.4;
                        _values[2] = 0.35;
                    }
                    else
                    {
                        _values[0] = 0.4;     // into zone
                        _values[1] = 0.35;    // into zone
                        _values[2] = 0.3;     // into zone
                    }
                }
                else
                {
                    if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)
                    {
                        _values[0] = 0.8;
                        _values[1] = 0.7;
                        _values[2] = 0.6;
                    }
                    else
                    {
                        _values[0] = 0.6;     // into zone
                        _values[1] = 0.6;     // into zone
                        _values[2] = 0.5;     // into zone
                    }
                }
            }
            else
            {
                if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)
                {
                    _values[0] = 0.7;
                    _values[1] = 0.6;
                    _values[2] = 0.5;
                }
                else
                {
                    _values[0] = 0.5;     // into zone
                    _values[1] = 0.45;    // into zone
                    _values[2] = 0.4;     // into zone
                }
            }
        }
        else
        {
            // Every region other than Mainland, including Madeira and the Acores, takes this
            // branch.
            if (_request.UnitType == UnitTypeEn.En.Residential)
            {
                if (_externalValues)
                {
                    if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)
                    {
                        _values[0] = 0.7;
                        _values[1] = 0.6;
                        _values[2] = 0.45;
                    }
                    else
                    {
                        _values[0] = 0.45;    // into zone
                        _values[1] = 0.4;     // into zone
                        _values[2] = 0.35;    // into zone
                    }
                }
                else
                {
                    if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)
                    {
                        _values[0] = 0.9;
                        _values[1] = 0.8;
                        _values[2] = 0.7;
                    }
                    else
                    {
                        _values[0] = 0.7;     // into zone
                        _values[1] = 0.7;     // into zone
                        _values[2] = 0.6;     // into zone
                    }
                }
            }
            else
            {
                if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)
                {
                    _values[0] = 1.4;
                    _values[1] = 0.9;
                    _values[2] = 0.5;
                }
                else
                {
                    _values[0] = 0.8;     // into zone
                    _values[1] = 0.6;     // into zone
                    _values[2] = 0.4;     // into zone
                }
            }
        }
    }

    /// <summary>
    /// The Jul2021 window references ignore region, unit type and the external flag.
    /// </summary>
    private void WindowEnvelopeJul2021TransmittanceReferences()
    {
        _values[0] = 2.8;
        _values[1] = 2.4;
        _values[2] = 2.2;
    }

    /// <summary>
    /// Residential units get the same figures as Acores residential windows in the Jan2016
    /// references; non-residential units get 4.3, 3.3 and 3.3.
    /// </summary>
    private void WindowEnvelopeDec2013TransmittanceReferences()
    {
        if (_request.UnitType == UnitTypeEn.En.Residential)
        {
            _values[0] = 2.9;
            _values[1] = 2.6;
            _values[2] = 2.4;
        }
        else
        {
            _values[0] = 4.3;     // z1
            _values[1] = 3.3;     // z2
            _values[2] = 3.3;     // z3
        }
    }

    /// <summary>
    /// Dec2013 opaque references, split like the Jul2021 ones by Mainland against other regions, by
    /// unit type and, for residential units, by the external flag. Non-residential figures are
    /// identical to the Jul2021 ones.
    /// </summary>
    private void OpaqueEnvelopeDec2013TransmittanceReferences()
    {
        if (_request.Region == RegionsEn.En.Mainland)
        {
            if (_request.UnitType == UnitTypeEn.En.Residential)
            {
                if (_externalValues)
                {
                    if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)
                    {
                        _values[0] = 0.5;
                        _values[1] = 0.4;
                        _values[2] = 0.35;
                    }
                    else
                    {
                        _values[0] = 0.4;    // into zone
                        _values[1] = 0.35;   // into zone
                        _values[2] = 0.3;   // into zone
                    }
                }
                else
                {
                    if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)
                    {
                        _values[0] = 1.0;    // z1
                        _values[1] = 0.8;    // z2
                        _values[2] = 0.7;   // z3
                    }
                    else
                    {
                        _values[0] = 0.8;    // into zone
                        _values[1] = 0.7;    // into zone
                        _values[2] = 0.6;    // into zone
                    }
                }
            }
            else
            {
                if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)   // from exterior
                {
                    _values[0] = 0.7;
                    _values[1] = 0.6;
                    _values[2] = 0.5;
                }
                else
                {
                    _values[0] = 0.5;    // into zone
                    _values[1] = 0.45;   // into zone
                    _values[2] = 0.4;    // into zone
                }
            }
        }
        else
        {
            // Outside the mainland, residential references without external values are much
            // higher, e.g. 1.6 against 0.8 for zone 1 from exterior.
            if (_request.UnitType == UnitTypeEn.En.Residential)
            {
                if (_externalValues)
                {
                    if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)
                    {
                        _values[0] = 0.8;
                        _values[1] = 0.65;
                        _values[2] = 0.5;
                    }
                    else
                    {
                        _values[0] = 0.55;   // into zone
                        _values[1] = 0.5;    // into zone
                        _values[2] = 0.45;   // into zone
                    }
                }
                else
                {
                    if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)
                    {
                        _values[0] = 1.6;
                        _values[1] = 1.5;
                        _values[2] = 1.4;
                    }
                    else
                    {
                        _values[0] = 1.0;    // into zone
                        _values[1] = 0.9;    // into zone
                        _values[2] = 0.8;    // into zone
                    }
                }
            }
            else
            {
                if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior)
                {
                    _values[0] = 1.4;
                    _values[1] = 0.9;
                    _values[2] = 0.5;
                }
                else
                {
                    _values[0] = 0.8;    // into zone
                    _values[1] = 0.6;    // into zone
                    _values[2] = 0.4;    // into zone
                }
            }
        }
    }

    /// <summary>
    /// Jan2016 opaque references. Non-residential units in every region, and mainland residential
    /// units with external values, reuse the Dec2013 references. The remaining residential cases
    /// have their own tables for Mainland, Madeira and all other regions.
    /// </summary>
    private void OpaqueEnvelopeJan2016TransmittanceReferences()
    {
        if (_request.Region == RegionsEn.En.Mainland)
        {
            // Example: a mainland residential wall from exterior with Btr 0.9 gets the Dec2013
            // figures 0.5, 0.4 and 0.35, while with Btr 0.5 it gets 0.8, 0.7 and 0.6.
            if (_externalValues || _request.UnitType == UnitTypeEn.En.NonResidential)
            {
                OpaqueEnvelopeDec2013TransmittanceReferences();
            }
            else
            {
                if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior) // from exterior
                {
                    _values[0] = 0.8;
                    _values[1] = 0.7;
                    _values[2] = 0.6;
                }
                else
                {
                    _values[0] = 0.6;     // into zone
                    _values[1] = 0.6;      // into zone
                    _values[2] = 0.5;      // into zone
                }
            }
        }
        else
        {
            // The Madeira residential figures equal the non-mainland residential Jul2021
            // references, in both the external and non-external cases.
            if (_request.Region == RegionsEn.En.Madeira)
            {
                if (_request.UnitType == UnitTypeEn.En.NonResidential)
                {
                    OpaqueEnvelopeDec2013TransmittanceReferences();
                }
                else
                {
                    if (_externalValues)
                    {
                        if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior) // from exterior
                        {
                            _values[0] = 0.7;
                            _values[1] = 0.6;
                            _values[2] = 0.45;
                        }
                        else
                        {
                            _values[0] = 0.45;    // into zone
                            _values[1] = 0.4;     // into zone
                            _values[2] = 0.35;     // into zone
                        }
                    }
                    else
                    {
                        if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior) // from exterior
                        {
                            _values[0] = 0.9;
                            _values[1] = 0.8;
                            _values[2] = 0.7;
                        }
                        else
                        {
                            _values[0] = 0.7;     // into zone
                            _values[1] = 0.7;      // into zone
                            _values[2] = 0.6;      // into zone
                        }
                    }
                }
            }
            else
            {
                // Every region other than Mainland and Madeira lands here, so Acores residential
                // units use these tables.
                if (_request.UnitType == UnitTypeEn.En.NonResidential)
                {
                    OpaqueEnvelopeDec2013TransmittanceReferences();
                }
                else
                {
                    if (_externalValues)
                    {
                        if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior) // from exterior
                        {
                            _values[0] = 1.2;
                            _values[1] = 1.05;
                            _values[2] = 0.9;
                        }
                        else
                        {
                            _values[0] = 0.75;    // into zone
                            _values[1] = 0.7;     // into zone
                            _values[2] = 0.65;    // into zone
                        }
                    }
                    else
                    {
                        if (_request.EnvelopePlace == SurroundingPlaceEn.En.Exterior) // from exterior
                        {
                            _values[0] = 2.0;
                            _values[1] = 1.9;
                            _values[2] = 1.8;
                        }
                        else
                        {
                            _values[0] = 1.3;     // into zone
                            _values[1] = 1.2;     // into zone
                            _values[2] = 1.1;     // into zone
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Residential units choose by region, Acores against the rest; non-residential units reuse the
    /// Dec2013 window references.
    /// </summary>
    private void WindowEnvelopeJan2016TransmittanceReferences()
    {
        if (_request.UnitType == UnitTypeEn.En.Residential)
        {
            if (_request.Region == RegionsEn.En.Acores)
            {
                _values[0] = 2.9;
                _values[1] = 2.6;
                _values[2] = 2.4;
            }
            else
            {
                _values[0] = 2.8;
                _values[1] = 2.4;
                _values[2] = 2.2;
            }
        }
        else
        {
            WindowEnvelopeDec2013TransmittanceReferences();
        }
    }



    #endregion

    /// <summary>
    ///  check if is to use external values
    /// </summary>
    private void CheckExternalValues()
    {
        // Example: Btr 0.8 or -1 gives true, while 0, 0.5 and exactly 0.7 give false.
        _externalValues = _request.Btr > 0.7 || _request.Btr < 0;
    }
}
