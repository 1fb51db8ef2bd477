/*
 * Turns part validation rules into validators and serves them per field. Each RuleValidator wraps
 * one PartsValidation record, finds the fields its rule mentions and evaluates the rule against an
 * entity, yielding either the evaluator's result or a WTValidationException. PartValidatorsCache
 * reloads its rules whenever it is asked about a part with a different MaskNr/MasksSubNr pair,
 * indexes them by field name, and filters them by scope for that part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalviDex.Platform.WTEntities;
using GalviDex.Base.UI;
using GalviDex.Base;
using System.Text.RegularExpressions;

namespace GalviDex.Platform.Validation {
	public class RuleValidator: DummyValidator {
		internal readonly PartsValidation partsValidation;

		private readonly IEvaluator evaluator;

		private string validationRule => partsValidation.VRule;
		private string validationMessage => partsValidation.VMessage;

		public PartsValidationScope Scope => partsValidation.Scope;
		public bool InheritValues => partsValidation.InheritValues;

		public string[] AffectedFields { get; }

		internal RuleValidator(PartsValidation partsValidation, IEvaluatorFabric evaluatorFabric) {
			this.partsValidation = partsValidation;

			AffectedFields = GetAffectedFields();

			evaluator = evaluatorFabric.GetEvaluator(validationRule, null);
		}

		public bool Affects(string fieldName) =>
			AffectedFields.Contains(fieldName, StringComparison.InvariantCultureIgnoreCase);

		/// <summary>
		/// Collects the field part of each [Table.Field] token in the rule, e.g. "[Part.Weight]
		/// &gt; 0" gives "Weight"; a null rule gives an empty array.
		/// </summary>
		string[] GetAffectedFields() =>
			(new Regex(@"\[[a-zA-Z0-9_]*\.([a-zA-Z0-9_]*)\]"))
			.Matches(validationRule ?? string.Empty)
			.Cast<Match>()
			.Select(m => m.Groups[1].Value)
			.ToArray();

		public override object Validate(object value) {
			object result;
			try {
				object tmp = this.evaluator.GetExpressionResult(
				null, (IEvaluatableEntity)value,
				null, null, null
				);
				// A false result becomes an exception whose message has its {Name} placeholders
				// replaced by labels when the value provides them; a true result is returned as
				// is.
				if (!Convert.ToBoolean(tmp))
					result = new WTValidationException(
					(value as IPropertyLabelProvider) is IPropertyLabelProvider labelProvider
					? GetErrTextWithLabels(validationMessage, labelProvider)
					: validationMessage);
				else
					result = tmp;
			} catch (Exception ex) {
				// Any evaluation error, including a value that is not an IEvaluatableEntity, is
				// logged and returned as an exception instead of thrown.
				const string errMsg = "Error has happened when evaluating validation expression, see log for details";
				log.Error(errMsg, ex);
				result = new WTValidationException(errMsg, ex);
			}
			ReturnResult(result);

			return result;
		}

		string GetErrTextWithLabels(string msg, IPropertyLabelProvider entity) {
			if (string.IsNullOrEmpty(msg))
				return null;
			// Tokens are braced names without spaces or braces, and each is swapped for the
			// entity's label, e.g. "{Weight} must be positive" becomes the Weight label followed
			// by " must be positive".
			var matches = 
				(new Regex(@"{([^\s}{]+)}"))
				.Matches(msg)
				.Cast<Match>()
				.Select(m => m.Groups[1].Value);

			var builder = new System.Text.StringBuilder(msg);

			foreach (var match in matches) {
				builder.Replace("{" + match + "}", entity.GetPropertyLabel(match));
			}

			return builder.ToString();
		}

		public override string ToString() =>
			GetType().Name + ": " + validationRule + " (" + string.Join(",", AffectedFields) + ")";

		static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
	}

	public class PartValidatorsCache: ValidatorContainer {
		private readonly IEvaluatorFabric EvaluatorFabric;

		/// <summary>
		/// Maps a field name to the validators whose rules mention it; keys use the default
		/// comparer, so field names match exactly as written in the rules.
		/// </summary>
		private readonly Dictionary<string, List<RuleValidator>> FieldsValidators = new Dictionary<string, List<RuleValidator>>();

		int? maskNr; 
		int? masksSubNr; 

		public PartValidatorsCache(IEvaluatorFabric evaluatorFabric) {
			EvaluatorFabric = evaluatorFabric;
		}

		void LoadRules(int? _maskNr, int? _masksSubNr) {
			log.Trace($"Requested for rule validators with MaskNr={_maskNr}/MasksSubNr={_masksSubNr}");
			// Replaces the whole validator set and then rebuilds the field index for the new mask
			// pair.
			this.Clear();
			var pValidations = new PartValidationList(WTDataProvider.WTDP, _maskNr, _masksSubNr);
			pValidations.Load();
			log.Trace($"    ...loaded {pValidations.Count} matching rules");
			this.AddRange(
				from pv in pValidations
				select new RuleValidator(pv, this.EvaluatorFabric)
				);

			FieldsValidators.Clear();
			foreach (RuleValidator v in this) {
				foreach (string fldName in v.AffectedFields) {
					if (FieldsValidators.ContainsKey(fldName))
						FieldsValidators[fldName].Add(v);
					else
						FieldsValidators[fldName] = new List<RuleValidator>() { v };
				}
			}
		}

		private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
		private readonly RuleValidator[] emptyRVList = new RuleValidator[0];

		public IEnumerable<RuleValidator> GetValidators(string fieldName, object validationContext) {
			var currentPart = (Part_allData)validationContext;
			// The cached rules belong to one MaskNr/MasksSubNr pair, and a part with a different
			// pair triggers a reload from the database.
			if (currentPart.MaskNr != maskNr || currentPart.MasksSubNr != masksSubNr) {
				maskNr = currentPart.MaskNr;
				masksSubNr = currentPart.MasksSubNr;
				LoadRules(maskNr, masksSubNr);
			}

			if (!FieldsValidators.ContainsKey(fieldName))
				return emptyRVList;

			var validators = FieldsValidators[fieldName];
			// Validators with scope None always apply. Loose ones apply only when the part's
			// MaskNr equals the rule's, Direct ones only when MasksSubNr matches, and any other
			// scope is dropped.
			return validators.Where(v =>
				v.Scope != PartsValidationScope.None ?
					(v.Scope == PartsValidationScope.Loose && currentPart.MaskNr == v.partsValidation.MaskNr)
						|| (v.Scope == PartsValidationScope.Direct && currentPart.MasksSubNr == v.partsValidation.MasksSubNr)
					: true);
		}
	}
}
