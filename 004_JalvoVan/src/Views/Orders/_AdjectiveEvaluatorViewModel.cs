/*
 * Turns an adjective template containing bracketed parameters into final text by asking the user
 * for one value per parameter. RunWorkFlow finds each bracketed span with a regex and records it
 * in Parameters. PromptParameters then opens one dialog per unevaluated parameter, recursing from
 * each confirmed dialog until none remain, and the workflow ends with FinalStep or CancelStep.
 * ComputeFinalAdjective rebuilds the text from the stored matches and values. GetFinalAdjective
 * reads the result from Parameters after the workflow, so Parameters is the state shared between
 * these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvoVan.ViewModels.Base;
using JalvoVan.Services.Navigation;
using JalvoVan.Models;
using System.Text.RegularExpressions;
using Brimera.Objects;

namespace JalvoVan.Views.Orders
{
    public class _AdjectiveEvaluatorViewModel : _WorkFlowViewModelBase
    {
        /// <summary>
        /// One bracketed span of the template: Match locates it in AdjectiveToEvaluate, and Value
        /// replaces it once IsEvaluated is set.
        /// </summary>
        public class ParameterEvaluation
        {
            public Match Match { get; set; }
            public string Value { get; set; }
            public bool IsEvaluated { get; set; }
        }

       
        public List<ParameterEvaluation> Parameters { get; private set; } = new List<ParameterEvaluation>();
        public _AdjectiveEvaluatorViewModel(string adjectiveToEvaluate, List<string> allCategories)
        {
            AdjectiveToEvaluate = adjectiveToEvaluate;
            AllCategories = allCategories;
        }

        public string AdjectiveToEvaluate { get; private set; }
        public List<string> AllCategories { get; private set; }
        public override void RunWorkFlow(Action<bool?> callback)
        {
            // Without an opening bracket there is nothing to ask for, so the workflow goes
            // straight to FinalStep.
            if (AdjectiveToEvaluate.Contains("["))
            {
                string escapedLeftParenthesis = Regex.Escape("[");
                string escapedRightParenthesis = Regex.Escape("]");
                // The lazy (.*?) stops at the first closing bracket, so "[a] and [b]" yields two
                // matches with groups "a" and "b". A "[" with no closing "]" yields no match,
                // which leaves Parameters empty and makes PromptParameters finish at once with
                // true.
                var matches = Regex.Matches(AdjectiveToEvaluate, escapedLeftParenthesis + "(.*?)" + escapedRightParenthesis);
                foreach (Match match in matches)
                {
                    Parameters.Add(new ParameterEvaluation()
                    {
                        Match = match
                    });
                }

                PromptParameters(
                    AdjectiveToEvaluate,
                    Parameters,
                    (finalAdjective, promptResult) =>
                    {
                        // A null prompt result is treated the same as false and cancels the
                        // workflow.
                        if (promptResult ?? false)
                        {
                            FinalStep(callback);
                        }
                        else
                        {
                            CancelStep(callback);
                        }
                    });
            }
            else
            {
                FinalStep(callback);
            }
        }

       

        private async void PromptParameters(string initialAdjective, List<ParameterEvaluation> parameters, Action<string, bool?> callback)
        {
            // Parameters are taken in match order, which is left to right in the template; each
            // recursive call picks the next one that is not yet evaluated.
            ParameterEvaluation parameter = parameters.Where(it => !it.IsEvaluated).FirstOrDefault();
            if (parameter == null)
            {
                string finalAdjective = ComputeFinalAdjective(initialAdjective, parameters);
                callback(finalAdjective, true);
            }
            else
            {
                // Match.Value keeps the brackets, so AllCategories must hold bracketed strings
                // such as "[x]" to get a choice list; the group without brackets is only shown to
                // the user.
                string parameterCategory = parameter.Match.Value;
                string parameterName = parameter.Match.Groups[1].Value;

                if (AllCategories != null && AllCategories.Contains(parameterCategory))
                {
                    // The choices are the category's adjectives ordered by Index, each using the
                    // adjective name as both its value and its label.
                    List<ChoiceItem> adjectives = ASAdjectiveManager.GetAdjectivesByCategory(parameterCategory, false)
                        .OrderBy(it => it.Index)
                        .Select(it => new ChoiceItem() { Value = it.Name, Name = it.Name }).ToList();
                    // The message appends the template with the values chosen so far already
                    // substituted, so the user can see the text taking shape.
                    await NavigationService.ShowChoiceDialogAsync("COMMENTAIRE", "CHOISIR LE PARAMETRE : " + parameterName + "\n" + ComputeFinalAdjective(initialAdjective, parameters), adjectives, null, async (dialogResult, choice) =>
                    {
                        // The dialog is closed before recursing so that the next prompt can open.
                        await NavigationService.CloseDialogAsync(true);

                        if (dialogResult ?? false)
                        {
                            parameter.IsEvaluated = true;
                            parameter.Value = choice.Value;
                            PromptParameters(initialAdjective, parameters, callback);
                        }
                        else
                        {
                            // Cancelling any prompt ends the whole chain, but values already
                            // chosen stay in Parameters.
                            callback(initialAdjective, false);
                        }
                    }, true);
                }
                else
                {
                    await NavigationService.ShowTextInputDialogAsync("COMMENTAIRE", "ENTRER LE PARAMETRE : " + parameterName + "\n" + ComputeFinalAdjective(initialAdjective, parameters), null, async (dialogResult, value) =>
                    {
                        await NavigationService.CloseDialogAsync(true);

                        if (dialogResult ?? false)
                        {
                            parameter.IsEvaluated = true;
                            parameter.Value = value;
                            PromptParameters(initialAdjective, parameters, callback);
                        }
                        else
                        {
                            callback(initialAdjective, false);
                        }
                    }, true, true);
                }
            }
        }



        /// <summary>
        /// Replaces each evaluated match with its Value and leaves unevaluated spans as written.
        /// Matches are walked from last to first so each substitution leaves earlier indices valid.
        /// For example, in "A [x] B [y]" with [x] at 2 and [y] at 8, replacing [y] with "long"
        /// first keeps [x] at index 2, whereas replacing [x] with a longer value first would shift
        /// [y].
        /// </summary>
        private static string ComputeFinalAdjective(string initialAdjective, List<ParameterEvaluation> parameters)
        {
            string finalAdjective = initialAdjective;
            if (parameters != null && parameters.Count > 0)
            {
                foreach (var param in parameters.ToArray().Reverse())
                {
                    if (param.IsEvaluated)
                    {
                        string begin = finalAdjective.Substring(0, param.Match.Index);
                        // The end part is everything after the match, since Index plus Length is
                        // the first character past the closing bracket.
                        string end = finalAdjective.Substring(param.Match.Index + param.Match.Length, finalAdjective.Length - (param.Match.Index + param.Match.Length));
                        finalAdjective = begin + param.Value + end;
                    }
                }
            }
            return finalAdjective;
        }

        public string GetFinalAdjective()
        {
            return ComputeFinalAdjective(AdjectiveToEvaluate, this.Parameters);
        }
    }
}
