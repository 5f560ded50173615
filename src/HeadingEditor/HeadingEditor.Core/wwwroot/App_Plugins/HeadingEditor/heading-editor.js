import { LitElement, html } from '@umbraco-cms/backoffice/external/lit';
import { UmbChangeEvent } from '@umbraco-cms/backoffice/event';

const levels = [1, 2, 3, 4, 5, 6];

export default class HeadingEditorElement extends LitElement {
  static properties = { value: { type: Object } };

  #set(key, value) {
    this.value = { heading: '', level: 1, cssLevel: 0, ...this.value, [key]: value };
    this.dispatchEvent(new UmbChangeEvent());
  }

  #options(selected) {
    return levels.map((l) => html`<option value=${l} ?selected=${l === selected}>H${l}</option>`);
  }

  render() {
    const { heading = '', level = 1, cssLevel = 0 } = this.value ?? {};
    return html`
      <input aria-label="Heading" .value=${heading} @input=${(e) => this.#set('heading', e.target.value)} />
      <label>Level <select @change=${(e) => this.#set('level', +e.target.value)}>${this.#options(level)}</select></label>
      <label>CSS level <select @change=${(e) => this.#set('cssLevel', +e.target.value)}>
        <option value="0" ?selected=${!cssLevel}>None</option>${this.#options(cssLevel)}
      </select></label>`;
  }
}

customElements.define('bellenor-heading-editor', HeadingEditorElement);
