// bootstrap-calendar's strings in European Portuguese (the bundle calendarJS names this file; npm's package has pt-BR only).
if(!window.calendar_languages) {
	window.calendar_languages = {};
}
window.calendar_languages['pt-PT'] = {
	title_year:  '{0}',
	title_month: '{0} de {1}',
	title_week:  '{1} - Semana {0}',
	title_day:   '{0}, {1} de {2} de {3}',

	week:    'Semana {0}',
	all_day: 'Todo o dia',
	time:    'Hora',
	events:  'Eventos',

	m0: 'Janeiro', m1: 'Fevereiro', m2: 'Março', m3: 'Abril', m4: 'Maio', m5: 'Junho',
	m6: 'Julho', m7: 'Agosto', m8: 'Setembro', m9: 'Outubro', m10: 'Novembro', m11: 'Dezembro',

	ms0: 'Jan', ms1: 'Fev', ms2: 'Mar', ms3: 'Abr', ms4: 'Mai', ms5: 'Jun',
	ms6: 'Jul', ms7: 'Ago', ms8: 'Set', ms9: 'Out', ms10: 'Nov', ms11: 'Dez',

	d0: 'Domingo', d1: 'Segunda', d2: 'Terça', d3: 'Quarta', d4: 'Quinta', d5: 'Sexta', d6: 'Sábado',

	first_day: 1,

	holidays: {}
};
